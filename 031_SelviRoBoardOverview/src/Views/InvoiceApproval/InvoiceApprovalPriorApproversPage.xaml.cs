/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; the class adds no
 * behaviour beyond PageBase.
 */
namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    using SelviRo.BoardOverview.ViewModels.InvoiceApproval;
    using SelviRo.Core.Views;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalPriorApproversPage : PageBase
    {
        public InvoiceApprovalPriorApproversPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page shows
            // none of them.
            this.InitializeComponent();
        }
    }
}
