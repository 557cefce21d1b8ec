/*
 * Describes one message with an ID, subject, body, start and end dates, and the IsNotShowDateOnHO
 * flag.
 */
using System;

namespace SelviRo.Core.DTOs
{
    public class ListMessageDetailDTO 
    {
        public int Id { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Subject { get; set; }

        public string Message { get; set; }

        public bool IsNotShowDateOnHO { get; set; }
    }
}
