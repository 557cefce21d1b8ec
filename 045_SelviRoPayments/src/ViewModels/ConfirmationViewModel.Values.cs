/*
 * Fills the confirmation page's properties in one pass from PaymentsCache.PaymentDetailMessage.
 * Type selects the card or e-check sections, and Frequency selects the one-time or recurring
 * sections. Strings come from the payment resources, while account, confirmation number, dates,
 * sub-ledger split and property address come from the message.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Core.Templates;
using SelviRo.Payments.Localization;
using SelviRo.Payments.ViewModels.Enums;

namespace SelviRo.Payments.ViewModels
{
    public partial class ConfirmationViewModel
    {
        /// <summary>
        /// Nothing is submitted from the confirmation: done goes back to the payments page, as the
        /// back button does.
        /// </summary>
        protected override Task OnOnSubmitTapped() => NavigationService.GoBackToRootAsync();

        /// <summary>
        /// Shows the finished payment from the cached message: its confirmation number, the masked
        /// account it was paid from, the plan's frequency and dates and the sub-ledger split.
        /// </summary>
        private void InitializeValues()
        {
            PaymentDetailMessage = PaymentsCache.PaymentDetailMessage;
            if (PaymentDetailMessage == null)
            {
                // Without a cached message nothing else is assigned, so every property keeps its
                // earlier value.
                return;
            }

            ShowCreditCard = Type == PaymentType.CreditCard;
            ShowECheck = Type == PaymentType.ECheck;
            ShowOneTimePaymentCompleted = Frequency == PaymentFrequency.OneTime;
            ShowRecurringPaymentCompleted = Frequency == PaymentFrequency.Recurring;
            PageTitle = GetPageTitle(ShowCreditCard ? PaymentStringResources.Payments_CreditCardConfirmation : PaymentStringResources.Payments_ECheckConfirmation);
            SubmitButtonText = PaymentStringResources.Payments_Close;
            ConfirmationText = PaymentStringResources.Payments_TransactionWasCompletedSuccessfully;

            PaymentAccountNumberLabel = ShowCreditCard ? PaymentStringResources.Payments_UsingCreditCardAccount : PaymentStringResources.Payments_UsingBankAccount;
            PaymentAccountNumber = PaymentDetailMessage.ConfirmationAccountLastFour;
            PaymentConfirmationNumber = PaymentDetailMessage.ConfirmationNumber;

            // A one-time payment is forced to "O", and a recurring one keeps its stored id. The
            // take count below depends on this id.
            FrequencyId = ShowOneTimePaymentCompleted ? "O" : PaymentDetailMessage.FrequencyId;
            RecurringPaymentDates = PaymentDetailMessage.RecurringPaymentDates;
            ShowRecurringMonthlyPayment = ShowRecurringPaymentCompleted && IsMonthly;
            HideRecurringQuarterly = !IsThirdPaymentVisible;
            // If the recurring dates are null, RecurringMonthlyPaymentDay and PaymentDays stay
            // unchanged.
            if (ShowRecurringPaymentCompleted && RecurringPaymentDates != null)
            {
                RecurringMonthlyPaymentDay = RecurringPaymentDates.Day.ToString();
                // "Q" takes all four dates, "S" takes two and any other id takes one. For example,
                // "S" joins PaymentDate1 and PaymentDate2 with ", ". In the format, "/" is the
                // current culture's date separator.
                var dates = new[] { RecurringPaymentDates.PaymentDate1, RecurringPaymentDates.PaymentDate2, RecurringPaymentDates.PaymentDate3, RecurringPaymentDates.PaymentDate4 }
                    .Take(FrequencyId == "Q" ? 4 : FrequencyId == "S" ? 2 : 1);
                // A monthly plan shows only its day, so PaymentDays is null.
                PaymentDays = IsMonthly ? null : string.Join(", ", dates.Select(date => date.ToString("MM/dd/yyyy")));
            }

            IsBillingSameAsProperty = PaymentDetailMessage.IsBillingSameAsProperty;
            PayAssessmentOrCurrentBalance = PayAssessmentBalance || PayCurrentBalance;
            // Only positive amounts are listed, and a null list yields an empty collection. For
            // example, amounts 50, 0 and -5 leave one row.
            PaymentDetails = new ObservableCollection<Models.SubledgerPayment>(
                PaymentDetailMessage.SubledgerPayments?.Where(payment => payment.SubledgerAmount > 0) ?? Enumerable.Empty<Models.SubledgerPayment>());
            // The split is shown only when sub-ledgers are enabled in the configuration, at least
            // one positive amount remains, and the payment was neither the assessment nor the
            // current balance.
            IsSubledgerEnabled = ConfigService.ConfigDetails.PaymentModAvailable.SubledgersEnabled && PaymentDetails.Any() && !PayAssessmentOrCurrentBalance;

            var property = PaymentDetailMessage.PropertyAddress;
            PropertyAddress = property?.Address;
            PropertyCity = property?.City;
            PropertyState = property?.State;
            PropertyZip = property?.Zip;
            // When the message has no property address, every part here is null.
            PropertyAddress2 = new Address
            {
                IsEditMode = false,
                IsReadOnly = true,
                Address1 = property?.Address,
                Unit = property?.UnitNumber,
                City = property?.City,
                State = property?.State,
                Zip = property?.Zip
            };
        }
    }
}
