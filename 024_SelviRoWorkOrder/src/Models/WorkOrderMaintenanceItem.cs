/*
 * One portfolio maintenance item with its description, category, responsibility ID and homeowner
 * responsibility note.
 */
namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderMaintenanceItem
    {
        public int numPortfolioUsageMaintenanceItemID { get; set; }
        public string ItemDescription { get; set; }
        public string HomeownerResponsibilityNote { get; set; }
        public int ResponsibilityID { get; set; }
        public string CategoryName { get; set; }
    }
}
