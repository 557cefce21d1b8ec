using Newtonsoft.Json;
using SelviRo.Core.Utility;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// The part of a payment applied to one sub-ledger, as the payment requests send it and the
    /// verification and confirmation pages list it.
    /// </summary>
    public class SubledgerPayment : ISubledgerPayment
    {
        public int SubledgerId { get; set; }
        public string Description { get; set; }
        public decimal SubledgerAmount { get; set; }

        [JsonIgnore]
        public string FormattedAmount => SubledgerAmount.ToEnUsCurrencyFormat();
    }
}
