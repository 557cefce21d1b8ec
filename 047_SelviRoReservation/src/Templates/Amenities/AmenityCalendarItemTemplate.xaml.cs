/*
 * Code-behind for a XAML-compiled calendar item view whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmenityCalendarItemTemplate : ContentView
    {
        public AmenityCalendarItemTemplate()
        {
            // Builds the children declared in the paired XAML; without it the view stays empty.
            InitializeComponent();
        }
    }
}
