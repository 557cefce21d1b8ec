/*
 * Code-behind for a page built on PageBase, with XAML compiled at build time and no logic of its
 * own.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmenityDetailsPage : PageBase
    {
        public AmenityDetailsPage()
        {
            // Builds the page's controls from its XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
