/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmBookingTemplate : ContentView
    {
        public ConfirmBookingTemplate()
        {
            // Loads the compiled XAML; named child elements are unset until this runs.
            InitializeComponent();
        }
    }
}
