using System.Collections.Generic;
using SelviRo.Core.Templates;

namespace SelviRo.Reservation.Models
{
    /// <summary>
    /// An amenity of the association as the amenity list and the details page show it. The id is
    /// passed between pages as text.
    /// </summary>
    public class AmenityModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The list item shows the amenity's name under this name.
        /// </summary>
        public string AmenityName => Name;

        public string AmenityDescription { get; set; }

        public Address Address { get; set; }

        public bool ShowAddress { get; set; }

        public PhoneNumberModel PhoneNumber { get; set; }

        public List<GalleryPhoto> GalleryPhotos { get; set; }
    }
}
