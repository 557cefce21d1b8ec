/*
 * Plain data carrier for one calendar category and its default notification day count.
 */
namespace SelviRo.Calendar.DTOs
{
    public class CalendarCategoryDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int NoofDaysDefaultNotification { get; set; }
    }
}
