/*
 * Builds the page's controls from its XAML markup, compiled at build time, on a PageBase-derived
 * page.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Reservations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationCalendarPage : PageBase
    {
        public ReservationCalendarPage()
        {
            // Named controls declared in the markup stay null until this call has run.
            InitializeComponent();
        }
    }
}
