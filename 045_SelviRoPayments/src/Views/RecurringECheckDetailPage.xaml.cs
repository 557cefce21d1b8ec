/*
 * Code-behind for a compiled XAML page that adds no behavior beyond its base page.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecurringECheckDetailPage : PageBase
    {
        public RecurringECheckDetailPage()
        {
            // Loads the page's XAML markup, so its named elements exist only after this call.
            InitializeComponent();
        }
    }
}
