/*
 * Holds up to four recurring payment dates, each paired with a string id. Dates that are never set
 * hold DateTime.MinValue rather than null, because DateTime is not nullable.
 */
using System;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentDate
    {
        public DateTime PaymentDate1 { get; set; }
        public DateTime PaymentDate2 { get; set; }
        public DateTime PaymentDate3 { get; set; }
        public DateTime PaymentDate4 { get; set; }
        public string PaymentDate1ID { get; set; }
        public string PaymentDate2ID { get; set; }
        public string PaymentDate3ID { get; set; }
        public string PaymentDate4ID { get; set; }
    }
}
