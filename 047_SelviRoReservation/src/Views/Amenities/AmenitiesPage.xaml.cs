/*
 * Code-behind for a XAML page built on PageBase, with its markup compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmenitiesPage : PageBase
    {
        public AmenitiesPage()
        {
            // Creates the controls declared in XAML, so they exist before anything touches them.
            InitializeComponent();
        }
    }
}
