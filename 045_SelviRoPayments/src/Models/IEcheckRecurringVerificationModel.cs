/*
 * Extends the e-check verification summary with a settable frequency, schedule dates and renewal
 * flag.
 */
using SelviRo.Payments.Models.ECheck;

namespace SelviRo.Payments.Models
{
    public interface IEcheckRecurringVerificationModel : IECheckVerificationModel
    {
        string Frequency { get; set; }

        RecurringPaymentDates RecurringPaymentDates { get; set; }

        bool IsRenewPlan { get; set; }
    }
}
