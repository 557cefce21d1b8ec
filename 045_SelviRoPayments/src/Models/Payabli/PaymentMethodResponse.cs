using System.Collections.Generic;

namespace SelviRo.Payments.Models.Payabli
{
    /// <summary>
    /// A stored Payabli payment method; Status "1" is success, otherwise Errors says why.
    /// </summary>
    public class PaymentMethodResponse
    {
        public string Status { get; set; }
        public string LastFour { get; set; }
        public string Expiration { get; set; }
        public List<string> Errors { get; set; }
    }
}
