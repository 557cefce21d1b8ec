/*
 * Holds one ACC request row (ID, type, optional date and status) and gives its date as display
 * text.
 */
using Newtonsoft.Json;
using System;

namespace SelviRo.AccRequests.Models
{
    public class ACCRequest
    {
        public string RequestID { get; set; }
        public string RequestType { get; set; }
        public DateTime? RequestDate { get; set; }
        public string Status { get; set; }
        public string RequestDateText
        {
            get
            {
                // A null RequestDate gives an empty string; otherwise the date is formatted as
                // MM/dd/yyyy.
                return RequestDate.HasValue ? RequestDate.Value.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
    }
}
