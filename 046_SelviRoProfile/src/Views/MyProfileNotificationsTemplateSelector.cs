/*
 * Picks a Xamarin.Forms data template for each row of a notifications list according to the row's
 * list type. The constructor builds six templates once, so OnSelectTemplate hands back the same
 * template instance for every row of a given type. Null items, and list types outside the six
 * handled cases, fall back to a plain ViewCell template.
 */
using SelviRo.Profile.Models;
using Prism.Ioc;
using Xamarin.Forms;

namespace SelviRo.Profile.Views
{
    public class MyProfileNotificationsTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _myProfileNotificationEventsTemplate;
        private readonly DataTemplate _myProfileNotificationInvoiceNotifyTemplate;
        private readonly DataTemplate _myProfileNotificationsHeaderTemplate;
        private readonly DataTemplate _myProfileNotificationsSaveTemplate;
        private readonly DataTemplate _myProfileNotificationsSmsOptionTemplate;
        private readonly DataTemplate _myProfileNotificationsSubHeaderEventsTemplate;

        /// <summary>
        /// Each DataTemplate wraps a view type, so Forms creates a fresh view of that type for each
        /// row that uses the template.
        /// </summary>
        public MyProfileNotificationsTemplateSelector()
        {
            _myProfileNotificationsHeaderTemplate = new DataTemplate(typeof(MyProfileNotificationsHeaderTemplate));
            _myProfileNotificationsSmsOptionTemplate = new DataTemplate(typeof(MyProfileNotificationsSMSOptionTemplate));
            _myProfileNotificationsSubHeaderEventsTemplate = new DataTemplate(typeof(MyProfileNotificationsSubHeaderEventsTemplate));
            _myProfileNotificationEventsTemplate = new DataTemplate(typeof(MyProfileNotificationEventsTemplate));
            _myProfileNotificationInvoiceNotifyTemplate = new DataTemplate(typeof(MyProfileNotificationInvoiceNotifyTemplate));
            _myProfileNotificationsSaveTemplate = new DataTemplate(typeof(MyProfileNotificationsSaveTemplate));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item != null)
            {
                // A non-null item is cast directly, so any item that is not a
                // MyProfileNotificationListItem throws InvalidCastException here.
                switch (((MyProfileNotificationListItem)item).ListType)
                {
                    case MyProfileNotificationListType.Header:
                        return _myProfileNotificationsHeaderTemplate;
                    case MyProfileNotificationListType.SMS:
                        return _myProfileNotificationsSmsOptionTemplate;
                    case MyProfileNotificationListType.EventsSubHeader:
                        return _myProfileNotificationsSubHeaderEventsTemplate;
                    case MyProfileNotificationListType.Events:
                        return _myProfileNotificationEventsTemplate;
                    case MyProfileNotificationListType.Invoice:
                        return _myProfileNotificationInvoiceNotifyTemplate;
                    case MyProfileNotificationListType.Save:
                        return _myProfileNotificationsSaveTemplate;
                }
            }

            // This fallback is built anew on each call, for a null item or an unmatched ListType
            // value, and shows an empty cell.
            return new DataTemplate(typeof(ViewCell));
        }
    }
}
