/*
 * Bindable maintenance item category with a numeric ID and a name; each setter returns early when
 * the value is unchanged, so bindings are only notified on a real change.
 */
using SelviRo.Core.Models;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderCategory : BaseModel
    {
        private int _numPortfolioMaintenanceItemCategoryID;
        public int numPortfolioMaintenanceItemCategoryID
        {
            get => _numPortfolioMaintenanceItemCategoryID;
            set
            {
                if (_numPortfolioMaintenanceItemCategoryID == value) return;
                _numPortfolioMaintenanceItemCategoryID = value;
                OnPropertyChanged();
            }
        }

        private string _txtCategoryName;
        public string txtCategoryName
        {
            get => _txtCategoryName;
            set
            {
                // String equality is by value, so assigning an equal string, or null over null,
                // raises no notification.
                if (Equals(_txtCategoryName, value)) return;
                _txtCategoryName = value;
                OnPropertyChanged();
            }
        }
    }
}
