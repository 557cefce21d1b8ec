/*
 * Full record of one work order from the service: contact, address parts, status, vendor, item and
 * category, due and follow-up dates, notes and attachments, plus derived display text for the
 * address and the dates.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderDetails
    {
        public bool IsNotEditableWorkorderComment { get; set; }

        public string WorkOrderID { get; set; }
        public List<WorkOrderAttachment> WorkOrderAttachments { get; set; }
        public List<WorkOrderNote> WorkOrderNotes { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? FollowUpDate { get; set; }
        public string WorkOrderDescription { get; set; }
        public string Contact { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string Status { get; set; }
        public string Phone { get; set; }
        public string EmailAddress { get; set; }
        public string Vendor { get; set; }
        public string MaintenanceItem { get; set; }
        public string CategoryName { get; set; }
        public string FullAddress
        {
            get
            {
                // Null parts become empty strings so the checks below treat null, empty and
                // whitespace alike; e.g. "A" and "B" give "A, B", while "A" and "  " give just
                // "A", and two blank parts give an empty string.
                var address = Address ?? string.Empty;
                var address2 = Address2 ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(address) && !string.IsNullOrWhiteSpace(address2))
                    return $"{address}, {address2}";
                if (!string.IsNullOrWhiteSpace(address))
                    return address;
                if (!string.IsNullOrWhiteSpace(address2))
                    return address2;
                return string.Empty;
            }
        }

        /// <summary>
        /// A null date gives null text; in this format "/" is the current culture's date separator,
        /// so the output follows the culture.
        /// </summary>
        public string DueDateText => DueDate?.ToString("MM/dd/yyyy");
        public string FollowUpDateText => FollowUpDate?.ToString("MM/dd/yyyy");
    }
}
