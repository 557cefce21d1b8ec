/*
 * Service response listing the maintenance items returned for a category.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;
using PropertyChanged;

namespace SelviRo.WorkOrder.Models
{
    [AddINotifyPropertyChangedInterface]
    public class WorkOrderMaintenanceItems : BaseResponseModel
    {
        private List<WorkOrderMaintenanceItem> _listPortfolioUsageMaintenanceItem;

        public List<WorkOrderMaintenanceItem> ListPortfolioUsageMaintenanceItem
        {
            get => _listPortfolioUsageMaintenanceItem;
            set
            {
                // A reference check, since List does not override Equals: only assigning a
                // different list instance raises a change, and adding items to the current list
                // raises none.
                if (Equals(_listPortfolioUsageMaintenanceItem, value))
                    return;
                _listPortfolioUsageMaintenanceItem = value;
                OnPropertyChanged();
            }
        }
    }
}
