/*
 * Confirmation view that merges the payment, address, options and header contracts. It shows the
 * account label and number and the confirmation number. For recurring payments it adds frequency
 * text, payment days and the monthly day with their visibility flags, plus subledger payment
 * details.
 */
using SelviRo.Core.Templates;
using SelviRo.Payments.Models;
using System.Collections.ObjectModel;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPaymentConfirmationViewModel : IPaymentViewModel, IPropertyAddressViewModel, IPaymentOptionsViewModel, IPaymentsHeaderViewModel
    {
        IAddress PropertyAddress2 { get; set; }

        bool IsBillingSameAsProperty { get; set; }

        string PaymentAccountNumberLabel { get; }

        string PaymentAccountNumber { get; }

        string PaymentConfirmationNumber { get; }

        //Recurring
        bool ShowRecurringPaymentCompleted { get; set; }

        string ConfirmationText { get; set; }

        string FrequencyText { get; }

        string PaymentDays { get; }

        string RecurringMonthlyPaymentDay { get; set; }

        bool ShowRecurringMonthlyPayment { get; set; }

        bool HideRecurringQuarterly { get; set; }

        bool IsSubledgerEnabled { get; set; }

        ObservableCollection<SubledgerPayment> PaymentDetails { get; set; }

        /// <summary>
        /// One flag for the combined balance choice, separate from PayAssessmentBalance and
        /// PayCurrentBalance inherited from the options contract.
        /// </summary>
        bool PayAssessmentOrCurrentBalance { get; set; }
    }
}
