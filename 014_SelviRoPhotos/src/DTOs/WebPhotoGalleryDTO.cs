/*
 * One gallery folder entry, which GalleryService maps to a PhotoGallery model.
 */
namespace SelviRo.Photos.DTOs
{
    public class WebPhotoGalleryDTO
    {
        public string GalleryID { get; set; }
        public string GalleryName { get; set; }
        public bool Private { get; set; }
        public bool ShowInBanner { get; set; }
    }
}
