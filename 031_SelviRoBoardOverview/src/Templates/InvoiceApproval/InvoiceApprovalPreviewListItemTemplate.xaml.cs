/*
 * Code-behind for a list item view whose XAML is compiled at build time; the constructor only
 * loads that markup.
 */
using SelviRo.Core.Icons.Sources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalPreviewListItemTemplate : ContentView
    {
        public InvoiceApprovalPreviewListItemTemplate()
        {
            // Builds the controls declared in the XAML, so named elements stay null until this
            // call runs.
            InitializeComponent();

        }
    }
}
