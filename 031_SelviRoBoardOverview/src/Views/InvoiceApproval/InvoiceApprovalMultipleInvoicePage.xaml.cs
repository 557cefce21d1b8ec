/*
 * Code-behind for a Xamarin.Forms page built on PageBase, with its XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalMultipleInvoicePage : Core.Views.PageBase
    {
        public InvoiceApprovalMultipleInvoicePage()
        {
            // Creates the controls declared in the page's XAML, so they exist only after this
            // call.
            InitializeComponent();
        }
    }
}
