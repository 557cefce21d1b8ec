using SelviRo.Core.Models;
using SelviRo.Core.Utility;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// Reply to a one-time e-check payment. As for card payments, the server reports
    /// "confirmation|number" or "error|text" in Result.
    /// </summary>
    public class ECheckPaymentResponseModel : BaseResponseModel, IPaymentResponseModel
    {
        public string Result { get; set; }
        public bool Saved { get; set; }

        public string Message => IsIt.NullOrEmpty(Result) || !Result.Contains("|") ? null : Result.Split('|')[1];

        public string ConfirmationNumber => IsIt.NullOrEmpty(Result) || !Result.StartsWith("confirmation|") ? null : Result.Split('|')[1];
    }
}
