namespace SelviRo.Core.Models
{
    /// <summary>
    /// Groups the side menu entries.
    /// </summary>
    public enum MenuSection
    {
        Main,
        MyInformation,
        Reservations,
        BoardOverview,
        AdditionalItems,
        SignOff,

        // The builders name the sections the menu builds under these other names.
        MyAssociation = Main,
        MainFeatures = Main,
        More = Main,
        Tools = Main,
        Shared = Main,
        TabBasedSection = Main,
        Account = MyInformation,
        WORK = BoardOverview,
        AdditionalInfo = AdditionalItems,
        Sidebar = AdditionalItems
    }
}
