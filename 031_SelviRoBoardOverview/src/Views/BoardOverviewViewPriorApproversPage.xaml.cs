/*
 * Code-behind for a Xamarin.Forms page built on PageBase, whose XAML is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewViewPriorApproversPage : PageBase
    {
        public BoardOverviewViewPriorApproversPage()
        {
            // Builds the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
