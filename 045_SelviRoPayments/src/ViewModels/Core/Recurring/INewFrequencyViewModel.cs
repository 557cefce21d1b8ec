/*
 * Frequency editor: four settable frequency flags, four payment dates with a read-only minimum
 * date, a monthly process day picked from MonthDaysList, payment text and a submit command.
 */
using SelviRo.Payments.Models;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Core.Recurring
{
    public interface INewFrequencyViewModel
    {
        RecurringPaymentDates PaymentDates { get; set; }

        string PaymentText { get; set; }

        bool IsMonthly { get; set; }

        bool IsQuarterly { get; set; }

        bool IsSemiAnnual { get; set; }

        bool IsAnnual { get; set; }

        /// <summary>
        /// DateTime and List are written fully qualified because this file has no System using.
        /// </summary>
        System.DateTime MinPaymentDate { get; }

        System.DateTime PaymentDate1 { get; set; }

        System.DateTime PaymentDate2 { get; set; }

        System.DateTime PaymentDate3 { get; set; }

        System.DateTime PaymentDate4 { get; set; }

        int MonthlyProcessDay { get; set; }

        System.Collections.Generic.List<int> MonthDaysList { get; }

        string SubmitButtonText { get; }

        Command SubmitCommand { get; }
    }
}
