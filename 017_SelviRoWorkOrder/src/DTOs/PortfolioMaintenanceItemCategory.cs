/*
 * One maintenance item category: its numeric ID and display name.
 */
namespace SelviRo.WorkOrder.DTOs
{
    public class PortfolioMaintenanceItemCategory
    {
        public int numPortfolioMaintenanceItemCategoryID { get; set; }
        public string txtCategoryName { get; set; }
    }
}
