/*
 * Holds the relative endpoint path that the dashboard service client posts to.
 */
namespace SelviRo.Dashboard.Services
{
    public static class ServiceUrls
    {
        public static readonly string GetUserDashboardDataUrl = $"/UserService/GetUserDashBoardData";
    }
}
