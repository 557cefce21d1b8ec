/*
 * Pairs a board's source and number with its display text.
 */
namespace SelviRo.BoardOverview.Models
{
    public class BoardOverList
    {
        public string BoardSource { get; set; }
        public string BoardText { get; set; }
        public string BoardNumber { get; set; }
    }
}
