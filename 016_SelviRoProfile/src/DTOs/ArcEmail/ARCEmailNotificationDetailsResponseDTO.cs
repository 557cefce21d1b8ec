/*
 * Carries a user's current ARC email preferences back to the caller, with both message lists
 * initialised empty so callers can append without null checks.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Profile.DTOs.ArcEmail
{
    public class ARCEmailNotificationDetailsResponseDTO : IResponseDTO
    {
        public int ReceiveARCDiscussionEmail { get; set; }
        public int ReceiveARCNotifcationForNewItem { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();

        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
