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
        CALENDAR = Calendar,
        ContactUs,
        CreditMemo,
        DirectoryInfo,
        Document,
        Faq,
        FAQPage = Faq,
        HoastVoting,
        HOAst = HoastVoting,
        HomeOwnerList,
        MessageCenter,
        MyReservation,
        News,
        NewsPage = News,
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
        AIBotViewModel = SunnyAI,
        Violation,
        WorkOrder,
        CurrentBalanceMessage,
        // Names the view models use for the members above.
        Directory = DirectoryInfo,
        HoaMemberInformation = HomeOwnerList,
        // The work-order list names its module so.
        WorkOrders = WorkOrder,
        // Other names the ACC request screens use for the ACCRequest help text.
        Service = ACCRequest,
        ACC = ACCRequest,
        Documents = Document,
        // The profile page names its module so.
        UpdateMyProfile = Profile,
        // Names the board screens use.
        BoardOverviewTasks = BoardTask,
        AccountsReceivable = BoardAccountsReceivable,
        BoardOverviewViolationsPortfolioBoardTask = PortfolioBoardTask,
        boardViolations = BoardViolation,
        BoardWOReview = BoardWorkOrder,
        // The payment form and detail pages name the one-time and recurring payment help texts so.
        GeneralInfoForm = OneTimePayment,
        GeneralInfoFormRecurring = RecurringPayment,
        RecurringPaymentsDetails = OneTimePayment,
        PAYMENTMETHODDETAILSRECURRING = RecurringPayment,
        // The amenity, booking and reservation screens name the reservation help texts so.
        ReservationListing = Reservation,
        AmenityBooking = Reservation,
        ReservationStart = MyReservation
    }
}
