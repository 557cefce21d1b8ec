/*
 * Code-behind for a ContentView whose XAML is compiled at build time; the constructor only builds
 * the view from that markup.
 */
using Xamarin.Forms;
using Xamarin.CommunityToolkit;

using Xamarin.CommunityToolkit.Extensions;

using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalPriorApproversListItemTemplate : ContentView
    {
        public InvoiceApprovalPriorApproversListItemTemplate()
        {
            // Generated from the paired XAML file; without this call the view's declared elements
            // are never created.
            InitializeComponent();
        }
    }
}
