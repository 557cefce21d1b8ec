/*
 * Holds a category's identifier, association identifier and display text, matching
 * CalendarCategory's three string properties.
 */
using Xamarin.Forms;

namespace SelviRo.Calendar.Models
{
    public class ListCalendarCategory
    {
        public string CategoryID { get; set; }
        public string AssociationID { get; set; }
        public string CategoryText { get; set; }


    }
}
