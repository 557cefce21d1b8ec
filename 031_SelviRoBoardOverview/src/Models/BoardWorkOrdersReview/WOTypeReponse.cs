/*
 * Response that carries the work-order types with the validation and exception lists required by
 * IResponseModel. Each setter returns early when the value is unchanged and otherwise raises
 * OnPropertyChanged for its own name.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class WOTypeReponse : BaseModel, IResponseModel
    {
        private List<WOType> _listWOType;
        private List<ValidationMessage> _validationMessages;
        private List<ExceptionMessage> _exceptionMessages;
        public List<WOType> ListWOType
        {
            get => _listWOType;
            set
            {
                // Reference comparison: mutating the current list in place does not notify.
                if (Equals(_listWOType, value))
                {
                    return;
                }
                _listWOType = value;
                OnPropertyChanged(nameof(ListWOType));
            }
        }

        public List<ValidationMessage> ValidationMessages
        {
            get => _validationMessages;
            set
            {
                // A fresh list instance notifies even if its contents are equal.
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
