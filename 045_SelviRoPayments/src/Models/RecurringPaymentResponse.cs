using SelviRo.Core.Models;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// Reply to saving a new or an edited recurring payment.
    /// </summary>
    public class RecurringPaymentResponse : BaseResponseModel
    {
        public string Result { get; set; }
        public bool Saved { get; set; }
    }
}
