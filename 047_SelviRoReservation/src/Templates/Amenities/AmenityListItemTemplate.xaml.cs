/*
 * Code-behind for a ContentView whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmenityListItemTemplate : ContentView
    {
        public AmenityListItemTemplate()
        {
            // Builds the XAML-defined content; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
