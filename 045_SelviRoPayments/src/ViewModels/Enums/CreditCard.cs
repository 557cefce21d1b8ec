/*
 * Card brands plus Unknown, numbered in declaration order, so Unknown is 3 and Visa is 4.
 */
namespace SelviRo.Payments.ViewModels.Enums
{
    public enum CreditCard
    {
        AmericanExpress,
        Discover,
        Mastercard,
        Unknown,
        Visa
    }
}
