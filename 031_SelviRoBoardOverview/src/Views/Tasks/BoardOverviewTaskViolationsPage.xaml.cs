/*
 * Code-behind for a build-time-compiled XAML page deriving from PageBase that only loads its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.BoardOverview.Views.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewTaskViolationsPage : PageBase
    {
        public BoardOverviewTaskViolationsPage()
        {
            // Builds the controls declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
