/*
 * Names each configurable feature of the app; IConfigDetail exposes one as its ConfigType. The
 * later aliases share a value with an earlier member, so both names compare equal and parse to the
 * same value.
 */
namespace SelviRo.Core.Enums.Config
{
    public enum ConfigType
    {
        /// <summary>
        /// Values run from 0 in declaration order, so DirectoryInfo is 12 and so is Directory;
        /// inserting a member shifts every later value, and aliases follow their targets.
        /// </summary>
        AccountInformation,
        ACCRequest,
        BoardACC,
        BoardAccountsReceivable,
        BoardAging,
        BoardInvoiceApproval,
        BoardTask,
        BoardViolation,
        BoardWorkOrder,
        Calendar,
        ContactUs,
        CreditMemo,
        DirectoryInfo,
        Document,
        Faq,
        HoastVoting,
        HomeOwnerList,
        MessageCenter,
        MISCItem,
        MyReservation,
        News,
        OneTimePayment,
        PaymentModAvailable,
        PhotoGallery,
        PortfolioBoardTask,
        Profile,
        PropertyContactModule,
        RecurringPayment,
        Registration,
        ReservationCalendar,
        Reservation,
        SunnyAI,
        Violation,
        WorkOrder,
        ContentHub,
        AssessmentBalanceMessage,
        CurrentBalanceMessage,

        // Names the menu builders use for the members above.
        Directory = DirectoryInfo,
        /// <summary>
        /// When two names share a value, .NET does not guarantee which of them ToString returns.
        /// </summary>
        Documents = Document,
        Photos = PhotoGallery,
        Violations = Violation,
        WorkOrders = WorkOrder,
        BroadcastMessages = News,
        MakeOnlinePayment = PaymentModAvailable,
        AIBotWidget = SunnyAI,
        BoardTasks = BoardTask,
        Invoices = BoardInvoiceApproval,
        AccountReceivables = BoardAccountsReceivable,
        AccountsReviews = BoardACC,
        PortfolioBoardActionItems = PortfolioBoardTask
    }
}
