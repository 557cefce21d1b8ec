using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// The account's recurring payment plans.
    /// </summary>
    public class RecurringPayments : BaseResponseModel
    {
        public List<RecurringPayment> RecurringPaymentList { get; set; } = new List<RecurringPayment>();
    }
}
