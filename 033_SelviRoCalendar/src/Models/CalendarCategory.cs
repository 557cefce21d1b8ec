/*
 * Holds one calendar category: its identifier, association identifier and display text.
 */
using Xamarin.Forms;

namespace SelviRo.Calendar.Models
{
    public class CalendarCategory
    {
        public string CategoryID { get; set; }
        public string AssociationID { get; set; }
        public string CategoryText { get; set; }
    }
}
