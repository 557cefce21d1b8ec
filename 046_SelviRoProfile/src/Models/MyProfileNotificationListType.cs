namespace SelviRo.Profile.Models
{
    /// <summary>
    /// Kinds of rows in the notification settings list; each member selects how a row is shown,
    /// from header through SMS and events to the save row.
    /// </summary>
    public enum MyProfileNotificationListType
    {
        Header,
        SMS,
        EventsSubHeader,
        Events,
        Invoice,
        Save,

        // ProfileService names the event rows and the invoice notice row so.
        Category = Events,
        ReceiveCommunityDescription = Invoice
    }
}
