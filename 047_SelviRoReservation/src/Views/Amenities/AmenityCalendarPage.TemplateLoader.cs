using SelviRo.Reservation.Templates.Amenities;
using Xamarin.Forms;

namespace SelviRo.Reservation.Views.Amenities
{
    public partial class AmenityCalendarPage
    {
        /// <summary>
        /// Loads a time slot's row for the list the page builds in code.
        /// </summary>
        private sealed class TimeSlotTemplateLoader
        {
            public object[] parentValues;
            public AmenityCalendarPage root;

            public object LoadDataTemplate()
            {
                return new ViewCell { View = new AmenityCalendarItemTemplate() };
            }
        }
    }
}
