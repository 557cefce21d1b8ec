/*
 * A user category with its association, a day count and a notify ID.
 */
namespace SelviRo.Core.DTOs
{
    public class UserCategoryDTO
    {
        public int CategoryID { get; set; }
        public string Category { get; set; }
        public int AssocID { get; set; }
        public int Days { get; set; }
        public int NotifyId { get; set; }
    }
}
