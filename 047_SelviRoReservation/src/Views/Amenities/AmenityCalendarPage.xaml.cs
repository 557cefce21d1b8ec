/*
 * Code-behind for a calendar page that, whenever the time-slot list gets a new items source,
 * animates a scroll so the first time slot marked Available sits at the top.
 */
using System.ComponentModel;
using SelviRo.Core.Models;
using SelviRo.Core.Views;
using SelviRo.Reservation.Models;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmenityCalendarPage : PageBase
    {
        public AmenityCalendarPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fires on every property change of the list, so anything other than an ItemsSource
        /// replacement returns at once.
        /// </summary>
        private void TimeSlotListView_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "ItemsSource" || TimeSlotListView.ItemsSource == null)
            {
                return;
            }

            // Ends the loop after the first scroll; with no available slot the list stays where it
            // is.
            var firstScrolled = false;
            foreach (var city in TimeSlotListView.ItemsSource)
            {
                if (firstScrolled)
                {
                    break;
                }

                if (!(city is TimeSlot cityDto) || cityDto.Availability != Enums.Availability.Available)
                {
                    continue;
                }

                TimeSlotListView.ScrollTo(cityDto, ScrollToPosition.Start, true);
                firstScrolled = true;
            }
        }
    }
}
