/*
 * Code-behind for a Xamarin.Forms page deriving from PageBase, with its XAML compiled at build
 * time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewViewRecentVendorPaymentsPage : PageBase
    {
        public BoardOverviewViewRecentVendorPaymentsPage()
        {
            // Builds the controls declared in the page's XAML; they are unset until this runs.
            InitializeComponent();
        }
    }
}
