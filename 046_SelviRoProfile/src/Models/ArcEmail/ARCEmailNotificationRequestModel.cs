/*
 * Carries the same two integer settings as plain properties that report no changes.
 */
namespace SelviRo.Profile.Models.ArcEmail
{
    public class ARCEmailNotificationRequestModel
    {
        public int ReceiveARCDiscussionEmail { get; set; }
        public int ReceiveARCNotifcationForNewItem { get; set; }
    }
}
