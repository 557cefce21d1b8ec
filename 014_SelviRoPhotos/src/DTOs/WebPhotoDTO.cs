/*
 * One photo entry of a gallery listing, which GalleryService maps to a Photo model.
 */
namespace SelviRo.Photos.DTOs
{
    public class WebPhotoDTO
    {
        public string PhotoID { get; set; }
        public string GalleryID { get; set; }
        public string Filename { get; set; }
        public string Title { get; set; }
        public string Caption { get; set; }
    }
}
