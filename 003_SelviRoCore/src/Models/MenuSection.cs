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
        SignOff
    }
}
