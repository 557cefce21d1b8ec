/*
 * Holds a postal address as plain strings, with separate street and unit number parts and two
 * preformatted display strings, one for billing and one for the property.
 */
namespace SelviRo.Payments.Models
{
    public class AddressModel : IAddressModel
    {
        public string Address { get; set; }

        public string DisplayBillingAddress { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string StreetNumber { get; set; }

        public string UnitNumber { get; set; }

        public string DisplayPropertyAddress { get; set; }
    }
}
