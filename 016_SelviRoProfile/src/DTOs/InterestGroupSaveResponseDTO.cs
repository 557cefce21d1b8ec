using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Profile.DTOs
{
    /// <summary>
    /// The list initializers and the constructor both create empty lists. The constructor's
    /// assignments run last, so they are the ones that stick.
    /// </summary>
    public class InterestGroupSaveResponseDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        public InterestGroupSaveResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        /// <summary>
        /// Not read by ProfileServiceClient, which treats any response without an exception as
        /// saved.
        /// </summary>
        public bool Saved { get; set; }
    }
}
