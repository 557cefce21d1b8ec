/*
 * Defines an empty calendar list item with no state or behavior.
 */
using System.Dynamic;

namespace SelviRo.Calendar.Models
{
    public class CompositionListItem
    {
        public CompositionListItem()
        {
        }
    }
}
