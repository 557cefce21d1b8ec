/*
 * A reusable view whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SelviRo.Reservation.Templates.Reservations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationListItemTemplate : ContentView
    {
        public ReservationListItemTemplate()
        {
            // Builds the XAML-declared elements, so they exist only after this call.
            InitializeComponent();
        }
    }
}
