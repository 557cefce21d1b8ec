/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.Violations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewViolationsPage : PageBase
    {
        public BoardOverviewViolationsPage()
        {
            // Builds the controls declared in the page's XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
