/*
 * AddressFormTemplate binds only the three get-only lines by name. The settable members hold the
 * address's parts and its editing flags, which the confirmation page sets on a read-only Address.
 */
namespace SelviRo.Core.Templates
{
    /// <summary>
    /// An address as the address template shows it.
    /// </summary>
    public interface IAddress
    {
        string StreetNumberAndAddress { get; }
        string FormattedUnit { get; }
        string Unit { get; set; }
        string CityStateAndZip { get; }
        bool IsReadOnly { get; set; }
        bool IsEditMode { get; set; }
        int StreetNumber { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string State { get; set; }
        string Zip { get; set; }
        string Email { get; set; }
        string Phone { get; set; }
        string AddressLabel { get; set; }
    }
}
