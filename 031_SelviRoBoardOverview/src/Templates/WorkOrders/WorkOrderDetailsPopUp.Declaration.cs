namespace SelviRo.BoardOverview.Templates.WorkOrders
{
    public partial class WorkOrderDetailsPopUp : Xamarin.CommunityToolkit.UI.Views.Popup
    {
    }
}
