/*
 * Code-behind for a Xamarin.Forms page derived from PageBase, with its XAML compiled at build
 * time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewPortfolioBoardActionItemsTotalMessagesPage : PageBase
    {
        public BoardOverviewPortfolioBoardActionItemsTotalMessagesPage()
        {
            // Builds the page from its XAML; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
