/*
 * Adds a billing name, email and phone to the address model.
 */
namespace SelviRo.Payments.Models
{
    public class BillingAddressModel : AddressModel, IBillingAddressModel
    {
        public string BillingName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        /// <summary>
        /// Declared with new, so this hides the base property: reading through an AddressModel
        /// reference sees a separate value from this one.
        /// </summary>
        public new string StreetNumber { get; set; }

        public new string UnitNumber { get; set; }

        public new string DisplayBillingAddress { get; set; }
    }
}
