/*
 * Plain work-order note record that implements INoteOriginal, holding ids, a visibility value, the
 * user id, the date as text and the note text.
 */
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class BoardWorkOrderNote: INoteOriginal
    {
        public int numWorkOrderNotesID { get; set; }
        public int numWorkOrderID { get; set; }
        public int? numPublic { get; set; }
        public int? numUserID { get; set; }
        public string NoteDate { get; set; }
        public string Note { get; set; }
    }
}
