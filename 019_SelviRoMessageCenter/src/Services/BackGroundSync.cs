using System.Threading.Tasks;
using Badge.Plugin;
using Xamarin.Forms;

namespace SelviRo.MessageCenter.Services
{
    /// <summary>
    /// Work the app repeats on its background timer: the number of unread inbox messages is put
    /// on the app icon's badge.
    /// </summary>
    public class BackGroundSync
    {
        private readonly IMessageCenterService _messageCenterService;

        public BackGroundSync(IMessageCenterService messageCenterService)
        {
            _messageCenterService = messageCenterService;
        }

        /// <summary>
        /// Without a signed-in user the service answers an empty count, so the badge shows 0.
        /// </summary>
        public async Task AppBadgeMessageCountThread()
        {
            var messageCount = await _messageCenterService.GetMessageCount();
            var inboxCount = messageCount?.InboxCount ?? 0;
            Device.BeginInvokeOnMainThread(() => CrossBadge.Current.SetBadge(inboxCount));
        }
    }
}
