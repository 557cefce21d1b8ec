/*
 * Recurring review data: settable frequency id, schedule dates and renewal flag, with read-only
 * frequency text, a monthly flag, visibility of the second to fourth payments and assessment
 * balance message texts.
 */
using SelviRo.Payments.Models;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IRecurringVerificationViewModel
    {
        string FrequencyId { get; set; }

        RecurringPaymentDates RecurringPaymentDates { get; set; }

        string FrequencyText { get; }

        bool IsMonthly { get; }

        bool IsSecondPaymentVisible { get; }

        bool IsThirdPaymentVisible { get; }

        bool IsFourthPaymentVisible { get; }

        bool IsRenewPlan { get; set; }

        string AssessmentBalanceMessageTitle { get; }

        string AssessmentBalanceMessage { get; }

        bool ShowAssementHelpOption { get; }
    }
}
