/*
 * Input for creating a work order against a portfolio maintenance item, with description, note,
 * category, item and its responsibility details.
 */
namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderForPortfolio
    {
        public string Description { get; set; }
        public string Note { get; set; }
        public string CategoryName { get; set; }

        public string MaintenanceItem { get; set; }

        public string MaintenanceItemID { get; set; }
        public WorkOrderMaintenanceItem ResponsibilityMaintenanceItem { get; set; }
    }
}
