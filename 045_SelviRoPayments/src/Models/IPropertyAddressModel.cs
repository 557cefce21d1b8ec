/*
 * Combines address and contact members and adds a settable property name.
 */
namespace SelviRo.Payments.Models
{
    public interface IPropertyAddressModel: IAddressModel, IContactModel
    {
        string PropertyName { get; set; }
    }
}
