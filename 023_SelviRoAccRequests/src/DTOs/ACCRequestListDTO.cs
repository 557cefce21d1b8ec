/*
 * One row of the request list, with a nullable date and a read-only text form of it for display.
 */
using System;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestListDTO
    {
        public string RequestID { get; set; }
        public string RequestType { get; set; }
        public DateTime? RequestDate { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Uses the MM/dd/yyyy format, which zero-pads month and day to two digits. The '/' stands
        /// for the current culture's date separator, and a null date gives an empty string.
        /// </summary>
        public string RequestDateText
        {
            get
            {
                if (RequestDate.HasValue)
                {
                    return RequestDate.Value.ToString("MM/dd/yyyy");
                }
                return string.Empty;
            }
        }
    }
}
