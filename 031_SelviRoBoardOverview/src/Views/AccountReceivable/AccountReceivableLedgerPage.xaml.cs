/*
 * Code-behind for a build-time-compiled XAML page whose constructor only loads its markup.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccountReceivable;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountReceivableLedgerPage : PageBase
{
    public AccountReceivableLedgerPage()
    {
        // Named XAML elements stay null until this runs.
        InitializeComponent();
    }
}
