/*
 * One row of a request list. It holds the request's ID, type, date and status, and formats the
 * optional date the same way the detail response does.
 */
using System;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestResponseListDTO
    {
        /// <summary>
        /// This ID is an int here, while the detail response holds RequestID as a string.
        /// </summary>
        public int RequestID { get; set; }
        public string RequestType { get; set; }
        public DateTime? RequestDate { get; set; }
        public string Status { get; set; }

        public string RequestDateText
        {
            get
            {
                if (RequestDate.HasValue)
                { return RequestDate.Value.ToString("MM/dd/yyyy"); }
                return string.Empty;
            }
        }
    }
}
