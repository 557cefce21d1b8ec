namespace SelviRo.Core.Enums.Config
{
    /// <summary>
    /// Ids of module configurations. Entries are numbered by position, so inserting one in the
    /// middle renumbers all that follow.
    /// </summary>
    public enum ConfigType
    {
        /// <summary>
        /// The stored numbers depend on this order.
        /// </summary>
        AccountInformationConfig,
        ACCRequestConfig,
        BoardACCConfig,
        BoardAccountsReceivableConfig,
        BoardAgingConfig,
        BoardInvoiceApprovalConfig,
        BoardTaskConfig,
        BoardViolationConfig,
        BoardWorkOrderConfig,
        CalendarConfig,
        ContactUsConfig,
        CreditMemoConfig,
        DirectoryInfoConfig,
        DocumentConfig,
        FaqConfig,
        HoastVotingConfig,
        HomeOwnerListConfig,
        MessageCenterConfig,
        MISCItemConfig,
        MyReservationConfig,
        NewsConfig,
        OneTimePaymentConfig,
        PaymentModAvailableConfig,
        PhotoGalleryConfig,
        PortfolioBoardTaskConfig,
        ProfileConfig,
        PropertyContactModuleConfig,
        RecurringPaymentConfig,
        RegistrationConfig,
        ReservationCalendarConfig,
        ReservationConfig,
        SunnyAIConfig,
        ViolationConfig,
        WorkOrderConfig,
        ContentHubConfig,
        AssessmentBalanceMessageConfig,
        CurrentBalanceMessageConfig
    }
}
