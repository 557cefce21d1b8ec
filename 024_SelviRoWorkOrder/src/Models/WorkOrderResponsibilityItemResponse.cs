/*
 * Service response wrapping one maintenance item looked up by ID.
 */
using SelviRo.Core.Models;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderResponsibilityItemResponse : BaseResponseModel
    {
        private WorkOrderMaintenanceItem _portfolioUsageMaintenanceItem;

        public WorkOrderMaintenanceItem PortfolioUsageMaintenanceItem
        {
            get => _portfolioUsageMaintenanceItem;
            set
            {
                // The item type does not override Equals, so only a different instance raises a
                // change, even if its fields match.
                if (Equals(_portfolioUsageMaintenanceItem, value)) return;
                _portfolioUsageMaintenanceItem = value;
                OnPropertyChanged();
            }
        }
    }
}
