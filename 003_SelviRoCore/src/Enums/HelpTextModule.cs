namespace SelviRo.Core.Enums
{
    /// <summary>
    /// Help-text modules; None is 0. This order differs from ConfigType, so map by name, not by
    /// number.
    /// </summary>
    public enum HelpTextModule
    {
        None,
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
        MyReservation,
        News,
        OneTimePayment,
        AssessmentBalanceMessage,
        PaymentModAvailable,
        PhotoGallery,
        PortfolioBoardTask,
        Profile,
        RecurringPayment,
        Registration,
        Reservation,
        ReservationCalendar,
        SunnyAI,
        Violation,
        WorkOrder,
        CurrentBalanceMessage,
        Documents = Document
    }
}
