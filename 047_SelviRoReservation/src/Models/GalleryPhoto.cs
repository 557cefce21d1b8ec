using Newtonsoft.Json;
using Xamarin.Forms;

namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// A photo of an amenity, kept in one of the association's photo galleries. The image itself
    /// is fetched from the gallery on the details page.
    /// </summary>
    public class GalleryPhoto
    {
        public int GalleryId { get; set; }

        public int Id { get; set; }

        [JsonIgnore]
        public ImageSource PhotoSource { get; set; }
    }
}
