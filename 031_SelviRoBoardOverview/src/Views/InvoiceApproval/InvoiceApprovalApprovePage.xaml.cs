/*
 * Xamarin.Forms page deriving from PageBase, with compiled XAML, that adds nothing beyond loading
 * its markup.
 */
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalApprovePage : PageBase
    {
        public InvoiceApprovalApprovePage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
