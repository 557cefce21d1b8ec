namespace SelviRo.Core.Models
{
    /// <summary>
    /// Positions of the home page's tabs; menu builders use them as the order of their entries.
    /// </summary>
    public enum HomePageTabs
    {
        Dashboard,
        Payments,
        Calendar,
        Documents,
        More
    }
}
