/*
 * Filter set for a work-order query. Every field is a string, including the ids and the date
 * range, so callers must supply them already formatted.
 */
namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class BoardWorkOrderRequest
    {
        public string numAssocID { get; set; }
        public string numWorkOrderStatusID { get; set; }
        public string txtContactType { get; set; }
        public string numWorkOrderTypeID { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
}
