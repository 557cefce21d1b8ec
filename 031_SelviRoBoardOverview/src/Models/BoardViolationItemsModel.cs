/*
 * Holds the display name of one violation item.
 */
namespace SelviRo.BoardOverview.Models
{
    public class BoardViolationItemsModel
    {
        public string ItemName { get; set; }
    }
}
