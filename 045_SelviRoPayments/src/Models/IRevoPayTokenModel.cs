/*
 * Exposes a token and a company id, both read-only.
 */
using Newtonsoft.Json;

namespace SelviRo.Payments.Models
{
    public interface IRevoPayTokenModel
    {
        string RevoPayToken { get; }

        /// <summary>
        /// Json.NET maps CompanyId to the txtMgmtCode JSON key.
        /// </summary>
        [JsonProperty("txtMgmtCode")]
        string CompanyId { get; }
    }
}
