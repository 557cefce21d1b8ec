/*
 * Holds one settable fee, typed as decimal rather than double or string.
 */
namespace SelviRo.Payments.Models
{
    public interface IPaymentFeeModel
    {
        decimal Fee { get; set; }
    }
}
