/*
 * Holds the values the e-check verification shows. Only the amount members compute anything:
 * TotalAmount and the Formatted properties derive from ConvenienceFee and PaymentAmount on every
 * read, through the ToCurrency extension. They therefore change as soon as either amount is set.
 */
using SelviRo.Core.Utility;

namespace SelviRo.Payments.Models.ECheck
{
    /// <summary>
    /// What the e-check verification shows: the request, its amounts and the bank, billing and
    /// property details.
    /// </summary>
    public class ECheckVerificationModel : IECheckVerificationModel
    {
        public IECheckRequestModel Model { get; set; }
        public double ConvenienceFee { get; set; }
        public double PaymentAmount { get; set; }
        /// <summary>
        /// This is computed on each read, never stored. For example, a fee of 2.50 and a payment of
        /// 100 give 102.50.
        /// </summary>
        public double TotalAmount => ConvenienceFee + PaymentAmount;
        public string FormattedConvenienceFee => ConvenienceFee.ToCurrency();
        public string FormattedPaymentAmount => PaymentAmount.ToCurrency();
        public string FormattedTotalAmount => TotalAmount.ToCurrency();
        /// <summary>
        /// This reads PaymentAmount, so it always equals FormattedPaymentAmount.
        /// </summary>
        public string FormattedAmountDue => PaymentAmount.ToCurrency();
        public string AccountName { get; set; }
        public string BankAccountType { get; set; }
        public string RoutingNumber { get; set; }
        public string BankAccountNumber { get; set; }
        public string BillingName { get; set; }
        public string BillingAddress { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZip { get; set; }
        public string PropertyAddress { get; set; }
        public string PropertyCity { get; set; }
        public string PropertyState { get; set; }
        public string PropertyZip { get; set; }
    }
}
