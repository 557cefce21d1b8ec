/*
 * Code-behind for a XAML page based on PageBase; the XAML is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalVendorPaymentsPage : PageBase
    {
        public InvoiceApprovalVendorPaymentsPage()
        {
            // Builds the page from its XAML and sets up named elements, so it must run before they
            // are used.
            InitializeComponent();
        }
    }
}
