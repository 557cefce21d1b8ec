/*
 * Declares four single-letter codes, numbered 0 to 3 in declaration order.
 */
namespace SelviRo.Payments.ViewModels.Enums
{
    public enum BillingFrequency
    {
        M, Q, S, A
    }
}
