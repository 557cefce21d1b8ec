/*
 * Relative endpoint paths of the gallery service that GalleryServiceClient hands to Post; the
 * fields are static but not readonly.
 */
namespace SelviRo.Photos
{
    public static class ServiceUrls
    {
        public static string GetAllFolderByAssociation = "/GalleryService/GetGalleryFolders";

        public static string GetAllPhotosByGalleryID = "/GalleryService/GetPhotosByGalleryID";

        public static string GetPhotoByID = "/GalleryService/GetPhotoByID";
    }
}
