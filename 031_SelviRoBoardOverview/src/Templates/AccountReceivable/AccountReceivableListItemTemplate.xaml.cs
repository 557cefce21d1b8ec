/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountReceivableListItemTemplate : ContentView
    {
        public AccountReceivableListItemTemplate()
        {
            // Builds the views declared in the XAML; none exist before this call.
            InitializeComponent();
        }
    }
}
