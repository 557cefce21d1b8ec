/*
 * Relative endpoint paths that DirectoryServiceClient posts to, set once when the class is first
 * used.
 */
namespace SelviRo.Directory
{
    public static class ServiceUrls
    {
        public static readonly string GetAllDirectoriesUrl = "/DirectoryService/GetAllDirectory";
        public static readonly string GetDirectoryUserListUrl = "/DirectoryService/GetDirectoryUserList";
    }
}
