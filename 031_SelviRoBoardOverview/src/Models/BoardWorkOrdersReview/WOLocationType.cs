/*
 * Work-order location type as an id string and its description.
 */
namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class WOLocationType
    {
        public string WOLocationTypeID { get; set; }
        public string txtDescr { get; set; }
    }
}
