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
        /// Read by ProfileServiceClient, which reports the save as done only when this is set.
        /// </summary>
        public bool Saved { get; set; }
    }
}
