namespace SelviRo.Common.DTOs.Account
{
    #region Namespace References
    using System.Collections.Generic;
    using SelviRo.Core.DTOs; 
    #endregion
    /// <summary>
    /// This DTO added to hold the response data while deleting customer Account.
    /// </summary>
    public class AccountDeletionResposeDTO
    {
        /// <summary>
        /// Get or Set the UserDeleted property
        /// </summary>
        public bool UserDeleted { get; set; }

        /// <summary>
        /// Reported alongside UserDeleted so the caller can tell why a deletion may not have
        /// happened.
        /// </summary>
        public bool RecurringPaymentFound { get; set; }

       public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
