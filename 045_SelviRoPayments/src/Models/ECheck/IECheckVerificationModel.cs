/*
 * Exposes a summary of an e-check payment for a verification step, built around the settable
 * request Model. It gives fee, payment and total amounts both as numbers and as formatted text,
 * plus the bank account and the billing and property address parts. Only Model can be assigned;
 * every other member is get-only.
 */
namespace SelviRo.Payments.Models.ECheck
{
    public interface IECheckVerificationModel
    {
        IECheckRequestModel Model { get; set; }

        double ConvenienceFee { get; }

        double PaymentAmount { get; }

        double TotalAmount { get; }

        string FormattedConvenienceFee { get; }

        string FormattedPaymentAmount { get; }

        string FormattedTotalAmount { get; }

        string FormattedAmountDue { get; }

        string AccountName { get; }

        string BankAccountType { get; }

        string RoutingNumber { get; }

        string BankAccountNumber { get; }

        string BillingName { get; }

        string BillingAddress { get; }

        string BillingCity { get; }

        string BillingState { get; }

        string BillingZip { get; }

        string PropertyAddress { get; }

        string PropertyCity { get; }

        string PropertyState { get; }

        string PropertyZip { get; }
    }
}
