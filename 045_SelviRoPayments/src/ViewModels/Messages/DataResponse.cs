/*
 * Holds a payment-processor response as plain settable strings: token, expiry, card last four,
 * response code and text, source and card type.
 */
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;

namespace SelviRo.Payments.ViewModels.Messages
{
    public class DataResponse : IDataResponse
    {
        public string TokenId { get; set; }
        public string Expire { get; set; }
        public string CardLastFour { get; set; }
        public string Response { get; set; }
        public string ResponseText { get; set; }
        public string Source { get; set; }
        public string CardType { get; set; }
    }
}
