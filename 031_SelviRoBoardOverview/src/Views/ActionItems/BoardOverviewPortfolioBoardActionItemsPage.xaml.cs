/*
 * Code-behind for a PageBase-derived page whose XAML is compiled at build time and loaded on
 * construction.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewPortfolioBoardActionItemsPage : PageBase
    {
        public BoardOverviewPortfolioBoardActionItemsPage()
        {
            // Builds the controls declared in the paired XAML, so it must run before code touches
            // any of them.
            InitializeComponent();
        }
    }
}
