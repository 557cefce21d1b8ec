/*
 * Base for service response models: it adds validation and exception message lists, with change
 * notification, on top of BaseModel's Guid.
 */
using SelviRo.Core.DTOs;
using Prism.Mvvm;
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    public abstract class BaseResponseModel : BaseModel, IResponseModel
    {
        public List<ValidationMessage> ValidationMessages
        {
            get { return _validationMessages; }
            // Equals compares list references, not contents. Assigning a new list with the same
            // items still raises a change, while mutating the current list raises none.
            set { if (!Equals(_validationMessages, value)) { _validationMessages = value; RaisePropertyChanged(nameof(ValidationMessages)); } }
        }

        public List<ExceptionMessage> ExceptionMessages
        {
            get { return _exceptionMessages; }
            set { if (!Equals(_exceptionMessages, value)) { _exceptionMessages = value; RaisePropertyChanged(nameof(ExceptionMessages)); } }
        }

        #region Variables

        /// <summary>
        /// Both lists start empty rather than null, so readers can iterate them without a null
        /// check unless someone assigns null.
        /// </summary>
        private List<ValidationMessage> _validationMessages = new List<ValidationMessage>();
        private List<ExceptionMessage> _exceptionMessages = new List<ExceptionMessage>();
        #endregion
    }
}
