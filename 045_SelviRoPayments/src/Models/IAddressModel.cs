/*
 * Describes an address whose parts and display strings are read-only, except StreetNumber and
 * UnitNumber, which are settable.
 */
namespace SelviRo.Payments.Models
{
    public interface IAddressModel
    {
        string Address { get; }

        string DisplayBillingAddress { get; }

        string City { get; }

        string State { get; }

        string Zip { get; }

        string StreetNumber { get; set; }

        string UnitNumber { get; set; }

        string DisplayPropertyAddress { get; }
    }
}
