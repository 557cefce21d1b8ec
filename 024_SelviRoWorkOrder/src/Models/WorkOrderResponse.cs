/*
 * Result of adding a work order: whether it was saved and the work order ID returned.
 */
using SelviRo.Core.Models;
using PropertyChanged;

namespace SelviRo.WorkOrder.Models
{
    [AddINotifyPropertyChangedInterface]
    public class WorkOrderResponse : BaseResponseModel
    {
        private bool _saved;
        public bool Saved
        {
            get => _saved;
            set
            {
                // Setting the same flag again is a no-op, so listeners hear only real changes.
                if (_saved == value) return;
                _saved = value;
                OnPropertyChanged();
            }
        }

        private string _workOrderID;
        public string WorkOrderID
        {
            get => _workOrderID;
            set
            {
                // Compares by value with null equal to null, so re-assigning the same ID raises
                // nothing.
                if (string.Equals(_workOrderID, value)) return;
                _workOrderID = value;
                OnPropertyChanged();
            }
        }
    }
}
