/*
 * Holds one task message with its author and dates, and derives display text from them: a display
 * name, a one-line preview, a formatted entry time and an attachment flag.
 */
using System;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTaskMessage
    {
        public string BoardTaskId { get; set; }
        public string BoardTaskMsgId { get; set; }
        public string UserId { get; set; }
        public string Task { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Falls back to UserName unless both FirstName and LastName have text.
        /// </summary>
        public string FullName => string.IsNullOrEmpty(FirstName) || string.IsNullOrEmpty(LastName)
            ? UserName
            : FirstName + " " + LastName;

        public DateTime EnteredDate { get; set; }
        public DateTime LastReadDate { get; set; }
        public string AttachmentId { get; set; }
        public string FileName { get; set; }

        public string ShortMessage
        {
            get
            {
                var hasMoreLines = false;
                var s = Message;

                // Keeps only the first line and caps it at 45 characters, appending "..." when
                // text was cut: "Hi\nthere" gives "Hi...", and a 60-character line gives its first
                // 45 characters plus "...".
                var newLine = Message.IndexOf('\n');
                if (newLine > -1)
                {
                    s = s.Substring(0, newLine);
                    hasMoreLines = true;
                }

                if (string.IsNullOrEmpty(s) || s.Length <= 45)
                    return s + (hasMoreLines ? "..." : "");

                // Trailing spaces are trimmed before the cut, so a line padded past 45 characters
                // can come out shorter than 45 before the ellipsis.
                var trimmed = s.TrimEnd();
                return trimmed.Substring(0, Math.Min(45, trimmed.Length)) + "...";
            }
        }

        /// <summary>
        /// hh and tt give a 12-hour clock with an AM/PM marker; an unset MinValue date formats as
        /// empty.
        /// </summary>
        public string FormattedEnteredDate => EnteredDate > DateTime.MinValue
            ? EnteredDate.ToString("MM/dd/yyyy hh:mm:ss tt")
            : string.Empty;

        public bool HasAttachment => !string.IsNullOrEmpty(AttachmentId);
    }
}
