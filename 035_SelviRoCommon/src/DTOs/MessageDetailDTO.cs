/*
 * Holds one broadcast message: its id, active date window, subject, body and a date-display flag.
 */
using System;

namespace SelviRo.Common.DTOs
{
    public class MessageDetailDTO
    {
        public int Id { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Subject { get; set; }

        public string Message { get; set; }
        public bool IsNotShowDateOnHO { get; set; }
    }
}
