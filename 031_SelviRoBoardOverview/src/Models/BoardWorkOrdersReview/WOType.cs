/*
 * Work-order type as a numeric id and its description.
 */
namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class WOType
    {
        public int numWorkOrderTypeID { get; set; }
        public string txtDescr { get; set; }
    }
}
