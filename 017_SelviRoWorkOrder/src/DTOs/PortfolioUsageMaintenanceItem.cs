/*
 * One maintenance item in a category, with its description, homeowner responsibility note,
 * responsibility ID and category name.
 */
namespace SelviRo.WorkOrder.DTOs
{
    public class PortfolioUsageMaintenanceItem
    {
        public int numPortfolioUsageMaintenanceItemID { get; set; }
        public string ItemDescription { get; set; }
        public string HomeownerResponsibilityNote { get; set; }
        public int ResponsibilityID { get; set; }
        public string CategoryName { get; set; }
    }
}
