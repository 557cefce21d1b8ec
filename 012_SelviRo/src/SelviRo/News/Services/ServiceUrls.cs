/*
 * Holds the relative service path that the news client posts to.
 */
namespace SelviRo.News.Services
{
    public static class ServiceUrls
    {
        public static string GetBroadcastMsg = "/ProfileService/GetBroadcastMessage";
    }
}
