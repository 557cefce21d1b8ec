using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Core.Views;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.ViewModels.Reservations;
using Prism.Behaviors;
using Xamarin.CommunityToolkit.Converters;
using SelviRo.Core.Controls;
using SelviRo.Reservation.Templates.Reservations;

namespace SelviRo.Reservation.Views.Reservations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationsPage : PageBase
    {
        /// <summary>
        /// Page holds no logic; filtering, refresh and tap handling all bind to
        /// IReservationsViewModel.
        /// </summary>
        public ReservationsPage()
        {
            // Builds the XAML tree; named elements such as VelberelListView are null before this
            // call.
            InitializeComponent();
        }
    }
}
