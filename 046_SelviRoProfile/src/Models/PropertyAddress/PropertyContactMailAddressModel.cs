/*
 * Groups a sequence of PropertyAddressModel entries with edit and default-contact flags and a
 * message, all as plain settable properties.
 */
using System.Collections.Generic;

namespace SelviRo.Profile.Models.PropertyAddress
{
    public class PropertyContactMailAddressModel
    {
        public IEnumerable<PropertyAddressModel> Addresses { get; set; }
        public bool UserCanEdit { get; set; }
        public bool IsDefaultContact { get; set; }
        public string IsDefaultContactMessage { get; set; }
    }
}
