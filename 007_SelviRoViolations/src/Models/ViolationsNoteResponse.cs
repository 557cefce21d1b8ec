/*
 * One note on a violation, serving both INote and INoteOriginal. DateToShow and NoteDate each
 * render Date as MM/dd/yyyy, or as empty text, and their empty setters discard any assigned value.
 */
using System;
using SelviRo.Core.Models;

namespace SelviRo.Violations.Models
{
    public class ViolationsNoteResponse : INote, INoteOriginal
    {
        public DateTime? Date { get; set; }
        public string ViolationID { get; set; }
        public string DateToShow
        {
            get
            {
                if (Date.HasValue)
                    return Date.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }
            // Assignments are dropped, so this text changes only through Date.
            set { }
        }
        public string Note { get; set; }
        public string NoteType { get; set; }
        public string NoteDate
        {
            get
            {
                if (Date.HasValue)
                    return Date.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }
            set { }
        }
    }
}
