/*
 * Code-behind for a Xamarin.Forms page derived from PageBase, with its XAML compiled at build
 * time.
 */
using SelviRo.BoardOverview.ViewModels.AccountReceivable;
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardAccountsReceivableViolationDetailsPage : PageBase
    {
        public BoardAccountsReceivableViolationDetailsPage()
        {
            // Generated from the paired XAML, this builds the page's visual tree; without it the
            // page shows nothing.
            InitializeComponent();
        }
    }
}
