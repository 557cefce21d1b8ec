/*
 * Reports the new web user id, whether it is approved and registered, and the validation and
 * exception messages.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Models.Registration
{
    /// <summary>
    /// The server's answer to a registration.
    /// </summary>
    public class RegistrationResponseDTO : IResponseDTO
    {
        public string WebUserID { get; set; }
        public bool Approved { get; set; }
        public bool Registered { get; set; }
        /// <summary>
        /// Both message lists start empty rather than null.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
