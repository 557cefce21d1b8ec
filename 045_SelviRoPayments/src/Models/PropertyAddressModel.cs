/*
 * Holds a property's name, postal address parts, contact email and phone, and preformatted display
 * strings; it carries the same address fields as AddressModel but does not inherit from it.
 */
namespace SelviRo.Payments.Models
{
    public class PropertyAddressModel : IPropertyAddressModel
    {
        public string PropertyName { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string StreetNumber { get; set; }

        public string UnitNumber { get; set; }

        public string DisplayBillingAddress { get; set; }

        public string DisplayPropertyAddress { get; set; }
    }
}
