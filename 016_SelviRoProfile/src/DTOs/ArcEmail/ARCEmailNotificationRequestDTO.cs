/*
 * Request body for saving the two ARC email preferences, together with the user's verification
 * data.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Profile.DTOs.ArcEmail
{
    public class ARCEmailNotificationRequestDTO : IRequestDto
    {
        public int ReceiveARCDiscussionEmail { get; set; }
        public int ReceiveARCNotifcationForNewItem { get; set; }

        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
