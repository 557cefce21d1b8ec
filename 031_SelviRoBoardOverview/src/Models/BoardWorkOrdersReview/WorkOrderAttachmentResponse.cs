/*
 * Result of a work-order attachment save: a Saved flag plus the validation and exception lists
 * required by IResponseModel. Each setter notifies only on an actual change.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class WorkOrderAttachmentResponse : BaseModel, IResponseModel
    {
        private bool _saved;
        private List<ValidationMessage> _validationMessages;
        private List<ExceptionMessage> _exceptionMessages;

        public bool Saved
        {
            get => _saved;
            set
            {
                // Assigning the current flag value returns early without notifying.
                if (_saved == value)
                {
                    return;
                }
                _saved = value;
                OnPropertyChanged(nameof(Saved));
            }
        }
        public List<ValidationMessage> ValidationMessages
        {
            get => _validationMessages;
            set
            {
                // Lists are compared by reference, so only a new instance notifies.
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
