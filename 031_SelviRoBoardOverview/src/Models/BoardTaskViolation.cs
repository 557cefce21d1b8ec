/*
 * Holds one violation row and derives its display date, a combined description, a visibility flag
 * and a status icon name.
 */
using System;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTaskViolation
    {
        public string ViolationId { get; set; }
        public DateTime? Date { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string ViolationDescription { get; set; }
        public string CorrespondenceDescription { get; set; }
        public string Status { get; set; }

        public string FormattedDate => Date == null ? string.Empty : Date.Value.ToString("MM/dd/yyyy");

        /// <summary>
        /// CorrespondenceDescription is appended after " - " only when it has text.
        /// </summary>
        public string FormattedDescription => string.IsNullOrWhiteSpace(CorrespondenceDescription)
            ? Description
            : Description + " - " + CorrespondenceDescription;

        /// <summary>
        /// Reads the combined text, so the row still shows when Description is blank but
        /// correspondence text exists.
        /// </summary>
        public bool ShouldShowDescription => !string.IsNullOrWhiteSpace(FormattedDescription);

        public string StatusImage
        {
            get
            {
                // The comparison is case-insensitive through ToLower; open and approved get the
                // red icon, closed and declined get the plain one, and any other status gets no
                // image.
                switch (Status.ToLower())
                {
                    case "open":
                    case "approved":
                        return "ViolationRed.png";
                    case "closed":
                    case "declined":
                        return "Violation.png";
                    default:
                        return "";
                }
            }
        }
    }
}
