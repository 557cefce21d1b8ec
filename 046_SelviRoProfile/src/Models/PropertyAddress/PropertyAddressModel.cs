using SelviRo.Core.Templates;

namespace SelviRo.Profile.Models.PropertyAddress
{
    /// <summary>
    /// One address of the property contact: its type, the address itself and whether mail goes
    /// to it. The primary address is the property's own.
    /// </summary>
    public class PropertyAddressModel
    {
        public int Id { get; set; }

        public int AddressTypeId { get; set; }

        public string AddressTypeDescription { get; set; }

        public Address Address { get; set; } = new Address();

        public bool IsMailingAddress { get; set; }

        public bool IsPrimary { get; set; }
    }
}
