namespace SelviRo.Profile.ViewModels
{
    /// <summary>
    /// The profile's sub-pages, by the index MyProfilePage passes to OnSubPageTapped.
    /// </summary>
    public enum ProfileSubPages
    {
        TenantLogins,
        InterestGroups,
        BillingInformation,
        Notifications,
        ChangePassword,
        CommunicationPreferences,
        ARCEmailNotifications,
        MembershipPage,
        ManageEmailPage,
        PropertyAddressPage
    }
}
