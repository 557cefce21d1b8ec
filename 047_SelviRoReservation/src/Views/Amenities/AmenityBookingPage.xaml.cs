/*
 * Page deriving from PageBase whose only work is building its compiled XAML layout when
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.Reservation.Views.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmenityBookingPage : PageBase
    {
        public AmenityBookingPage()
        {
            // Creates the XAML-declared controls, so named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
