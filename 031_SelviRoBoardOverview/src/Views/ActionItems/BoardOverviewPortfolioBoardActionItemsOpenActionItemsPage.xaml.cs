/*
 * Code-behind for a Xamarin.Forms page derived from PageBase, with its layout defined entirely in
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewPortfolioBoardActionItemsOpenActionItemsPage : Core.Views.PageBase
    {
        public BoardOverviewPortfolioBoardActionItemsOpenActionItemsPage()
        {
            // Builds the controls declared in XAML, so it must run before anything uses named
            // elements.
            InitializeComponent();
        }
    }
}
