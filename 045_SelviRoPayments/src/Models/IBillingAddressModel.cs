/*
 * Combines address and contact members and adds a settable billing name.
 */
namespace SelviRo.Payments.Models
{
    public interface IBillingAddressModel : IAddressModel, IContactModel
    {
        string BillingName { get; set; }
    }
}
