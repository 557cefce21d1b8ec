namespace SelviRo.HomeOwners
{
    public static class ServiceUrls
    {
        /// <summary>
        /// Relative path handed to Post, in the style of the directory service.
        /// </summary>
        public static readonly string GetHomeOwnerListUrl = "/HomeOwnerService/GetHomeOwnerList";
    }
}
