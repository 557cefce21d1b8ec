/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LedgerListItemTemplate : ContentView
    {
        public LedgerListItemTemplate()
        {
            // Builds the XAML-declared child elements, so it must run before they are used.
            InitializeComponent();
        }
    }
}
