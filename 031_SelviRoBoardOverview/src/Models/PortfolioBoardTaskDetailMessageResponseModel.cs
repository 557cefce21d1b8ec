/*
 * Returns a task's messages and attachments along with its property, status and description, plus
 * flags that decide whether the note and attachment areas show.
 */
using System.Collections.Generic;

namespace SelviRo.BoardOverview.Models
{
    public class PortfolioBoardTaskDetailMessageResponseModel
    {
        public List<PortfolioTaskAttachmentModel> ListPortfolioTaskAttachmentmodel { get; set; }
        public List<PortfolioBoardTaskMessageModel> ListPortfolioBoardTaskMessagemodel { get; set; }
        public string PropertyId { get; set; }
        public string PropertyHOId { get; set; }
        public int StreetNo { get; set; }
        public string PropertyAddress { get; set; }
        /// <summary>
        /// Follows BoardTask's format: empty for a blank address, with StreetNo shown only when
        /// positive; for example, PropertyHOId "A1", StreetNo 7 and PropertyAddress "X" give "Acct:
        /// A1 : 7 X".
        /// </summary>
        public string PropertyFullAddress
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.PropertyAddress))
                {
                    if (StreetNo > 0)
                    {
                        return $"Acct: {PropertyHOId} : {StreetNo} {PropertyAddress}";
                    }
                    else
                    {
                        return $"Acct: {PropertyHOId} : {PropertyAddress}";
                    }
                }
                else
                    return string.Empty;
            }
        }
        public int IsClosedStatus { get; set; }
        public string TaskDescription { get; set; }
        public int TaskStatus { get; set; }

        public bool IsTaskNoteVisible { get; set; }

        public bool IsTaskAttachmentVisible { get; set; }
    }
}
