/*
 * Response that carries work-order statuses, typed as WorkOrderStatus, with the validation and
 * exception lists required by IResponseModel. Each setter returns early when the value is
 * unchanged and otherwise raises OnPropertyChanged for its own name.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.WorkOrder.Models;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class WOStatusReponse: BaseModel, IResponseModel
    {
        private List<WorkOrderStatus> _listWOStatus;
        private List<ValidationMessage> _validationMessages;
        private List<ExceptionMessage> _exceptionMessages;

        public List<WorkOrderStatus> ListWOStatus
        {
            get => _listWOStatus;
            set
            {
                // Reference comparison: changes made inside the existing list do not notify.
                if (Equals(_listWOStatus, value))
                {
                    return;
                }
                _listWOStatus = value;
                OnPropertyChanged(nameof(ListWOStatus));
            }
        }

        public List<ValidationMessage> ValidationMessages
        {
            get => _validationMessages;
            set
            {
                // Only a different list instance counts as a change.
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
                // Same reference rule for exception messages.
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
