/*
 * Marks whether a payment is made once or recurs.
 */
namespace SelviRo.Payments.ViewModels.Enums
{
    public enum PaymentFrequency
    {
        OneTime = 0,
        Recurring = 1,
    }
}
