/*
 * Code-behind for a XAML page derived from PageBase, whose markup is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.Tasks;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BoardOverviewTaskWorkOrdersPage : PageBase
{
    public BoardOverviewTaskWorkOrdersPage()
    {
        // Builds the page's elements from the markup, so this must run before any of them are
        // used.
        InitializeComponent();
    }
}
