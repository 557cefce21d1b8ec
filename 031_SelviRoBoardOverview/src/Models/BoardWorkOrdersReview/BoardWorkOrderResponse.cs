/*
 * Response that carries the work orders for the board review, a flag for whether updates are
 * allowed, and the validation and exception lists required by IResponseModel. Each setter returns
 * early when the value is unchanged and otherwise raises OnPropertyChanged for its own name. List
 * properties compare by reference, so only assigning a new list instance notifies bindings.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class BoardWorkOrderResponse: BaseModel, IResponseModel
    {
        private List<BoardWorkOrder> _listBoardWorkOrder;
        private bool _isUpdateAllowed;
        private List<ValidationMessage> _validationMessages;
        private List<ExceptionMessage> _exceptionMessages;

        public List<BoardWorkOrder> ListBoardWorkOrder
        {
            get => _listBoardWorkOrder;
            set
            {
                // Reference equality: changing the items of the current list does not reach this
                // setter.
                if (Equals(_listBoardWorkOrder, value))
                {
                    return;
                }
                _listBoardWorkOrder = value;
                OnPropertyChanged(nameof(ListBoardWorkOrder));
            }
        }

        public bool IsUpdateAllowed
        {
            get => _isUpdateAllowed;
            set
            {
                // Setting the same flag again is a no-op.
                if (_isUpdateAllowed == value)
                {
                    return;
                }
                _isUpdateAllowed = value;
                OnPropertyChanged(nameof(IsUpdateAllowed));
            }
        }

        public List<ValidationMessage> ValidationMessages
        {
            get => _validationMessages;
            set
            {
                // A new list instance notifies even when its contents match the old one.
                if (Equals(_validationMessages, value))
                {
                    return;
                }
                _validationMessages = value;
                OnPropertyChanged(nameof(ValidationMessages));
            }
        }

        public List<ExceptionMessage> ExceptionMessages
        {
            get => _exceptionMessages;
            set
            {
                // Same reference rule as ValidationMessages.
                if (Equals(_exceptionMessages, value))
                {
                    return;
                }
                _exceptionMessages = value;
                OnPropertyChanged(nameof(ExceptionMessages));
            }
        }
    }
}
