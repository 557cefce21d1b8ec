/*
 * Binds the time slot list to its binding context's Items, syncs its selection both ways with
 * SelectedItem, and renders each row with an amenity calendar item template.
 */
using SelviRo.Core.Views;
using SelviRo.Reservation.Templates.Amenities;
using Xamarin.Forms;

namespace SelviRo.Reservation.Views.Amenities
{
    public partial class AmenityCalendarPage : PageBase
    {
        private void InitializeTimeSlotList()
        {
            TimeSlotListView.SetBinding(ListView.ItemsSourceProperty, "Items");
            TimeSlotListView.SetBinding(ListView.SelectedItemProperty, "SelectedItem", BindingMode.TwoWay);
            // ListView rows must be Cells, so each row's template view is wrapped in a ViewCell.
            TimeSlotListView.ItemTemplate = new DataTemplate(() =>
            {
                var item = new AmenityCalendarItemTemplate();
                return new ViewCell { View = item };
            });
        }
    }
}
