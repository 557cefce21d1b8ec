namespace SelviRo.Payments.Models.Payabli
{
    /// <summary>
    /// Asks the server for the convenience fee of a Payabli payment. PaymentAmount is the amount,
    /// or "-1" for the current balance and "-2" for the assessment balance.
    /// </summary>
    public class FeeRequest
    {
        public string CustomerId { get; set; }
        public string PropertyId { get; set; }
        /// <summary>"OneTime" or "Recurring".</summary>
        public string PaymentFrequency { get; set; }
        /// <summary>"ECheck" for bank payments; empty for cards.</summary>
        public string PaymentType { get; set; }
        public string PaymentAmount { get; set; }
    }
}
