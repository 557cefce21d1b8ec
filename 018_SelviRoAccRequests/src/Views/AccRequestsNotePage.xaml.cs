/*
 * Code-behind for a XAML page built on PageBase, with markup compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccRequestsNotePage : PageBase
    {
        public AccRequestsNotePage()
        {
            // Builds the XAML-declared controls before any code can use them.
            InitializeComponent();
        }

    }
}
