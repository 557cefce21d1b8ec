/*
 * Holds one work order; null issued or due dates format as empty strings, and others as
 * MM/dd/yyyy.
 */
using System;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTaskWorkOrder
    {
        public string WorkOrderId { get; set; }
        public DateTime? IssuedDate { get; set; }
        public DateTime? DueDate { get; set; }
        public string WorkOrderDescription { get; set; }
        public string Status { get; set; }

        public string FormattedDueDate => DueDate == null ? string.Empty : DueDate.Value.ToString("MM/dd/yyyy");
        public string FormattedIssueDate => IssuedDate == null ? string.Empty : IssuedDate.Value.ToString("MM/dd/yyyy");
    }
}
