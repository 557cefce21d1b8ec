using Xamarin.Forms.Xaml;

namespace SelviRo.WorkOrder.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewWorkOrderMaintenanceItemPage : SelviRo.Core.Views.PageBase
    {
        public NewWorkOrderMaintenanceItemPage()
        {
            // The homeowner-responsibility note of the picked maintenance item.
            InitializeComponent();
        }
    }
}
