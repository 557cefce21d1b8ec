/*
 * Service response carrying the list of maintenance item categories.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderCategories : BaseResponseModel
    {
        private List<WorkOrderCategory> _listPortfolioMaintenanceItemCategory;
        public List<WorkOrderCategory> ListPortfolioMaintenanceItemCategory
        {
            get => _listPortfolioMaintenanceItemCategory;
            set
            {
                // List does not override Equals, so this is a reference check: assigning a new
                // list raises a change, while editing the current list in place does not.
                if (Equals(_listPortfolioMaintenanceItemCategory, value)) return;
                _listPortfolioMaintenanceItemCategory = value;
                OnPropertyChanged();
            }
        }
    }
}
