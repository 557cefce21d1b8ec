/*
 * Holds a recurring schedule: frequency text, four plan dates each with a matching string id, a
 * renewal flag, a day and a payment type. DateTime is a value type, so an unset date reads as
 * DateTime.MinValue, not null.
 */
using System;

namespace SelviRo.Payments.Models
{
    public interface IRecurringPaymentModel
    {
        string Frequency { get; set; }

        DateTime PaymentPlanD1 { get; set; }

        DateTime PaymentPlanD2 { get; set; }

        DateTime PaymentPlanD3 { get; set; }

        DateTime PaymentPlanD4 { get; set; }

        bool IsRenewPlan { get; set; }

        string Day { get; set; }

        string PaymentType { get; set; }

        string PaymentDate1ID { get; set; }

        string PaymentDate2ID { get; set; }

        string PaymentDate3ID { get; set; }

        string PaymentDate4ID { get; set; }
    }
}
