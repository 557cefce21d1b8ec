using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    /// <summary>
    /// Response that carries the work-order location types, together with the validation and
    /// exception lists required by IResponseModel. Each setter returns early on an unchanged value
    /// and otherwise raises OnPropertyChanged for its own name only.
    /// </summary>
    public class WOLocationTypeReponse: BaseModel, IResponseModel
    {
        private List<WOLocationType> _listWOLocationType;
        private List<ValidationMessage> _validationMessages;
        private List<ExceptionMessage> _exceptionMessages;

        public List<WOLocationType> ListWOLocationType
        {
            get => _listWOLocationType;
            set
            {
                // Reference comparison: only assigning a different list instance notifies.
                if (Equals(_listWOLocationType, value))
                {
                    return;
                }
                _listWOLocationType = value;
                OnPropertyChanged(nameof(ListWOLocationType));
            }
        }

        public List<ValidationMessage> ValidationMessages
        {
            get => _validationMessages;
            set
            {
                // A new list with the same messages still notifies, because lists are compared by
                // reference.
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
