/*
 * Row of a work order list, holding ids, dates and text, with read-only properties that format the
 * dates for display.
 */
using System;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderDto
    {
        public string WorkOrderID { get; set; }

        public DateTime? IssuedDate { get; set; }

        public DateTime? DueDate { get; set; }

        public string WorkOrderDescription { get; set; }

        public string Status { get; set; }

        public string DueDateToShow
        {
            get
            {
                if(DueDate.HasValue)
                {
                    // Prints a two-digit month and day and a four-digit year, so month 3 and day 5
                    // show as 03/05; the slashes follow the current culture's date separator.
                    return DueDate.Value.ToString("MM/dd/yyyy");
                }

                // A missing due date gives an empty string, not null.
                return string.Empty;
            }
        }
        public string IssueDateToShow
        {
            get
            {
                if (IssuedDate.HasValue)
                {
                    return IssuedDate.Value.ToString("MM/dd/yyyy");
                }
                return string.Empty;

            }
        }

        public string CategoryName { get; set; }
        public string MaintenanceItem { get; set; }
    }
}
