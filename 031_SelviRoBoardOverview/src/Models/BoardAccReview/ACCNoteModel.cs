/*
 * Holds one review note's identifier, author name, text, and creation and last-read timestamps for
 * display.
 */
using System;
namespace SelviRo.BoardOverview.Models.BoardAccReview
{
    public class ACCNoteModel
    {
        public string ArcNoteId { get; set; }
        public DateTime CreatedDate { get; set; }
        public string TxtName { get; set; }
        public string TxtNote { get; set; }
        public DateTime LastReadDate { get; set; }
        public string GetDate
        {
            get
            {
                // Fixed month/day/year pattern; the '/' is replaced by the current culture's date
                // separator.
                return CreatedDate.ToString("MM/dd/yyyy");
            }
        }
    }
}
