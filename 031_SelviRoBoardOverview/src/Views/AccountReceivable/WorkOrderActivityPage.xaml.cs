/*
 * Code-behind for a XAML page based on PageBase, with its XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;
using SelviRo.Core.Templates;

namespace SelviRo.BoardOverview.Views.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrderActivityPage : PageBase
    {
        public WorkOrderActivityPage()
        {
            // Builds the controls declared in the matching XAML; without it the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
