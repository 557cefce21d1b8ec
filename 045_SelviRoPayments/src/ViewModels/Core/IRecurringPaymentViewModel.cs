/*
 * Recurring setup state: an edit-frequency command, yearly renewal flags, the selected frequency
 * text and read-only flags for each of four frequencies.
 */
using System.Windows.Input;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IRecurringPaymentViewModel
    {
        ICommand EditFrequencyTapped { get; }

        bool IsRenewYearly { get; set; }

        bool IsRenewYearlyVisible { get; set; }

        string FrequencySelection { get; set; }

        bool IsMonthly { get; }

        bool IsQuarterly { get; }

        bool IsSemiAnnual { get; }

        bool IsAnnual { get; }
    }
}
