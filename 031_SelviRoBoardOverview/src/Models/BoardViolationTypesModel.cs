/*
 * Pairs a violation type identifier with its display text.
 */
namespace SelviRo.BoardOverview.Models
{
    public class BoardViolationTypesModel
    {
        public string ViolationTypeId { get; set; }
        public string ViolationTypeText { get; set; }
    }
}
