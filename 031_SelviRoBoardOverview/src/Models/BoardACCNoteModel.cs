/*
 * Carries one note; the NoteDate getter reads Date and its setter discards values, so only Date
 * changes it.
 */
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models
{
    public class BoardACCNoteModel : INoteOriginal
    {
        public string Date { get; set; }
        public string NoteType { get; set; }
        public string NoteDate { get => Date; set { } }
        public string Note { get; set; }
    }
}
