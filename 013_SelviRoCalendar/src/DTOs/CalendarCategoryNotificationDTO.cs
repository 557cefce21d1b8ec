/*
 * Pairs a category identifier with a notification day count for that category.
 */
namespace SelviRo.Calendar.DTOs
{
    public class CalendarCategoryNotificationDTO
    {
        public int CategoryID { get; set; }
        public int Days { get; set; }
    }

}
