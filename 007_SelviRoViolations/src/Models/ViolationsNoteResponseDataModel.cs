/*
 * Plain note record whose DateToShow renders Date as MM/dd/yyyy, or an empty string when no date
 * is set.
 */
using System;
namespace SelviRo.Violations.Models
{
    public class ViolationsNoteResponseDataModel
    {
        public DateTime? Date { get; set; }
        public string Note { get; set; }
        public string NoteType { get; set; }
        public string DateToShow
        {
            get
            {
                if (Date.HasValue)
                    return Date.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }
        }
    }
}
