/*
 * Code-behind for a reusable Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateBookingTemplate : ContentView
    {
        public CreateBookingTemplate()
        {
            // Builds the XAML-declared child elements; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
