/*
 * Result of saving the ARC email preferences, with Saved holding the outcome.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Profile.DTOs.ArcEmail
{
    public class ARCEmailNotificationResponseDTO : IResponseDTO
    {
        /// <summary>
        /// The constructor fills both message lists, so a new instance starts with empty lists
        /// rather than null ones.
        /// </summary>
        public ARCEmailNotificationResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }

        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
