/*
 * Identifies the app's tabs; values run from 0 for Dashboard to 10 for AIBotMenu.
 */
namespace SelviRo.Core.Models
{
    public enum TabIdentifiers
    {
        Dashboard,
        Payments,
        Calendar,
        Documents,
        Menu,
        More,
        CustomContent,
        FAQ,
        HOAstPage,
        WorkOrder,
        AIBotMenu
    }
}
