/*
 * Xamarin.Forms page whose layout is compiled from its XAML at build time and which adds no logic
 * of its own.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Reservations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationCalendarPage : PageBase
    {
        public ReservationCalendarPage()
        {
            // Builds the controls declared in the XAML; named elements are null until this runs.
            this.InitializeComponent();
        }
    }
}
