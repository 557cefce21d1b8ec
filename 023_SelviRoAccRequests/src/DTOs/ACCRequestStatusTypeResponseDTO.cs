using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    /// <summary>
    /// Carries the list of request statuses along with validation and exception messages.
    /// </summary>
    public class ACCRequestStatusTypeResponseDTO
    {
        public ACCRequestStatusTypeResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        /// <summary>
        /// Has no initializer and the constructor does not set it, so it stays null until filled.
        /// </summary>
        public List<ACCStatusDTO> LstACCStatusDTO { get; set; }
    }
    public class ACCStatusDTO
    {
        /// <summary>
        /// The ID is held as text here, while the detail response has an int StatusID.
        /// </summary>
        public string StatusID { get; set; }
        public string StatusDescription { get; set; }

    }
    public class AccRequestType
    {
        public int AccTypeId { get; set; }
        public string AccTypeDescription { get; set; }
    }
}
