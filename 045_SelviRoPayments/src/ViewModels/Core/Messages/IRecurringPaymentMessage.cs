/*
 * Adds recurring schedule data to a payment message: frequency id, dates, renewal flag and a
 * read-only fee-waived flag.
 */
using SelviRo.Payments.Models;

namespace SelviRo.Payments.ViewModels.Core.Messages
{
    public interface IRecurringPaymentMessage : IPaymentMessage
    {
        string FrequencyId { get; set; }

        RecurringPaymentDates RecurringPaymentDates { get; set; }

        bool IsRenewPlan { get; set; }

        bool IsECheckFeeWaived { get; }
    }
}
