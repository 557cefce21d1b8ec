/*
 * Xamarin.Forms page code-behind whose XAML is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalDeclineReasonPage : PageBase
    {
        public InvoiceApprovalDeclineReasonPage ()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent ();
        }
    }
}
