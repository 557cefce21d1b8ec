/*
 * Pairs a status identifier string with its description and a separate integer status value.
 */
namespace SelviRo.BoardOverview.Models.BoardAccReview
{
    public class ACCStatusModel
    {
        public string StatusID { get; set; }
        public string StatusDescription { get; set; }
        public int GetStatusId { get; set; }
    }
}
