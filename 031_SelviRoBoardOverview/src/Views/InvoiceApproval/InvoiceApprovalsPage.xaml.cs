/*
 * Code-behind for a PageBase page whose XAML is compiled at build time; its only work is loading
 * that markup.
 */
using SelviRo.Core.Controls;
using Prism.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalsPage : PageBase
    {
        public InvoiceApprovalsPage()
        {
            // Builds the controls declared in the XAML, which do not exist until this call.
            InitializeComponent();
        }
    }
}
