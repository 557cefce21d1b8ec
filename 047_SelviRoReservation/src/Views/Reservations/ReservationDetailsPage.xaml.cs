/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Reservations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationDetailsPage : PageBase
    {
        public ReservationDetailsPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
