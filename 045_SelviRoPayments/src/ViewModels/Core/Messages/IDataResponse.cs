using Newtonsoft.Json;

namespace SelviRo.Payments.ViewModels.Core.Messages
{
    // payload after velberel tokenization
    public interface IDataResponse
    {
        // one time use token from RevoPay
        [JsonProperty(PropertyName = "TokenID")]
        string TokenId { get; set; }

        /// <summary>
        /// Card expiry as returned by the tokenizer.
        /// </summary>
        [JsonProperty(PropertyName = "expire")]
        string Expire { get; set; }

        // last 4 digits of Credit Card or bank account number
        [JsonProperty(PropertyName = "profile")]
        string CardLastFour { get; set; }

        // “1” = approved
        // else declined with response-text
        [JsonProperty(PropertyName = "response")]
        string Response { get; set; }

        // more details on decline response = 1
        [JsonProperty(PropertyName = "responsetext")]
        string ResponseText { get; set; }

        /// <summary>
        /// Source field from the tokenization response.
        /// </summary>
        [JsonProperty(PropertyName = "source")]
        string Source { get; set; }

        // could be Visa, Mastercard, AmericanExpress, Discover or “RTN-ACH”
        [JsonProperty(PropertyName = "type")]
        string CardType { get; set; }
    }
}
