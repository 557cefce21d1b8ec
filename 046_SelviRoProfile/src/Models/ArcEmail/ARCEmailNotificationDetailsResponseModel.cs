/*
 * Holds two integer settings for ARC email notifications and reports a change to each through
 * OnPropertyChanged, inherited from BaseModel. Each setter skips both the store and the call when
 * the new value equals the current one.
 */
using SelviRo.Core.Models;

namespace SelviRo.Profile.Models.ArcEmail
{
    public class ARCEmailNotificationDetailsResponseModel : BaseModel
    {
        int receiveARCDiscussionEmail;
        public int ReceiveARCDiscussionEmail
        {
            get { return receiveARCDiscussionEmail; }
            set
            {
                // Setting 1 when the field already holds 1 returns here, so no change is reported.
                if (receiveARCDiscussionEmail == value)
                {
                    return;
                }
                receiveARCDiscussionEmail = value;
                OnPropertyChanged(nameof(ReceiveARCDiscussionEmail));
            }
        }
        int receiveARCNotifcationForNewItem;
        public int ReceiveARCNotifcationForNewItem
        {
            get { return receiveARCNotifcationForNewItem; }
            set
            {
                if (receiveARCNotifcationForNewItem == value)
                {
                    return;
                }
                receiveARCNotifcationForNewItem = value;
                OnPropertyChanged(nameof(ReceiveARCNotifcationForNewItem));
            }
        }
    }
}
