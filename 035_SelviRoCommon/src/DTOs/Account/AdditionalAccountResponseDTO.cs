/*
 * Reports the result of adding an account as a saved flag plus validation and exception messages.
 */
namespace SelviRo.Common.DTOs.Account
{
    using SelviRo.Core.DTOs;
    using System.Collections.Generic;
    /// <summary>
    /// This class represents Additional Account Response properties.
    /// </summary>
    public class AdditionalAccountResponseDTO
    {
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        /// <summary>
        /// Re-creates both message lists, so they are empty and non-null after construction
        /// whatever the initializers produced.
        /// </summary>
        public AdditionalAccountResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
    }
}
