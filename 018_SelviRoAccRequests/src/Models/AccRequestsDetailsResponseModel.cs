/*
 * Holds the full details of one ACC request: its status as both text and ID, a description, an
 * editability flag, and its notes and attachments.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SelviRo.AccRequests.Models
{
    public class AccRequestsDetailsResponseModel
    {
        public string RequestID { get; set; }
        public string RequestType { get; set; }

        public DateTime? RequestDate { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public int StatusID { get; set; }
        public string RequestDateText
        {
            get
            {
                // Uses the same MM/dd/yyyy format as ACCRequest; a null date gives an empty
                // string.
                return RequestDate.HasValue ? RequestDate.Value.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public bool IsNotEditableACCRequest { get; set; }
        /// <summary>
        /// Both lists are left unset, so they stay null unless the deserialized data fills them.
        /// </summary>
        public List<AccRequestResponseNote> ListACCRequestNote { get; set; }
        public List<AccRequestAttachment> ListACCRequestAttachment { get; set; }

    }
}
