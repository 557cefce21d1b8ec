/*
 * Copies the payment view the server returned into the form's bindable properties and onto the
 * shared cached payment message in one pass. Both _paymentResponseModel and
 * PaymentsCache.PaymentDetailMessage are dereferenced without null checks, so they must be set
 * before this runs, and BillingStates must already be loaded for the billing state to be matched.
 * Which balances and recurring options show is derived from the server's flags combined with the
 * payment type and whether the payment is one-time. Sub-ledger amount entries are hooked to
 * OnEntryValidated, so they feed the same submit check as the form's own entries.
 */
using System.Linq;
using SelviRo.Core.Templates;
using SelviRo.Core.Utility;
using SelviRo.Payments.Localization;
using SelviRo.Payments.ViewModels.Enums;
using SelviRo.Payments.ViewModels.Messages;

namespace SelviRo.Payments.ViewModels
{
    public partial class GeneralInfoViewModel
    {
        /// <summary>
        /// Fills the form from the server's payment view: the property and billing details, the
        /// balances, the balance options of a recurring plan and, where the association splits
        /// payments, the sub-ledgers. The gateway details go on the cached message, where the
        /// payment detail pages read them.
        /// </summary>
        private void InitializeValues()
        {
            var model = _paymentResponseModel;
            var message = PaymentsCache.PaymentDetailMessage;

            // Picks one of four titles from payment type crossed with frequency: an e-check or a
            // card, each either one-time or recurring.
            PageTitle = GetAdjustedPageTitle(GetPageTitle(Type == PaymentType.ECheck
                ? IsOneTimePayment ? PaymentStringResources.Payments_ECheck : PaymentStringResources.Payments_CheckRecurringPayments
                : IsOneTimePayment ? PaymentStringResources.Payments_CreditCardPayment : PaymentStringResources.Payments_CreditCardRecurringPayment));
            SubmitButtonText = Type == PaymentType.ECheck
                ? PaymentStringResources.Payments_ProceedToECheckPaymentDetails
                : PaymentStringResources.Payments_ProceedToCreditCardPaymentDetails;

            message.IsRevoPayment = model.IsRevoPayment;
            message.IsRevoPaymentForECheck = model.IsRevoPaymentForEcheck;
            message.IsPayabli = model.IsPayabli;
            message.PayabliToken = model.PayabliToken;
            message.PayabliEntryPoint = model.PayabliEntryPoint;
            message.UsePayabliSandbox = model.UsePayabliSandbox;
            message.PayabliComponentURL = model.PayabliComponentURL;
            message.CustomerId = model.CustomerId;
            // Only a PaymentMessage carries AccountBalance; a message of any other type keeps
            // these gateway fields but gets no balance.
            if (message is PaymentMessage paymentMessage)
            {
                paymentMessage.AccountBalance = (double)model.PayingAmount;
            }

            // The street number is prefixed only when positive: 12 with "Oak St" gives "12 Oak
            // St", while 0 leaves just "Oak St".
            var propertyStreet = model.PropertyStreetNumber > 0 ? $"{model.PropertyStreetNumber} {model.PropertyAddress1}" : model.PropertyAddress1;
            PropertyName = model.BillingName;
            PropertyAddress = propertyStreet;
            PropertyCity = model.PropertyCity;
            PropertyState = model.PropertyState;
            PropertyZip = model.PropertyZipCode;
            PropertyPhone = model.BillingPhone;
            PropertyEmail = model.BillingEmail;
            // A non-empty unit is appended for display, so "12 Oak St" with unit 4B reads "12 Oak
            // St Unit 4B".
            ShowPropertyAddress = IsIt.NullOrEmpty(model.UnitNumber) ? propertyStreet : $"{propertyStreet} Unit {model.UnitNumber}";
            PropertyAddress2 = new Address
            {
                IsEditMode = false,
                IsReadOnly = true,
                Address1 = propertyStreet,
                Address2 = model.PropertyAddress2,
                Unit = model.UnitNumber,
                City = model.PropertyCity,
                State = model.PropertyState,
                Zip = model.PropertyZipCode
            };

            var billingStreet = model.BillingStreetNumber > 0 ? $"{model.BillingStreetNumber} {model.BillingAddress1}" : model.BillingAddress1;
            ValidatableBillingName.Value = model.BillingName;
            ValidatableBillingAddress.Value = billingStreet;
            ValidatableBillingCity.Value = model.BillingCity;
            ValidatableBillingZip.Value = model.BillingZip;
            ValidatableBillingPhone.Value = model.BillingPhone;
            ValidatableBillingEmail.Value = model.BillingEmail;
            // If BillingStates is null or no state's Id equals the server's code, the picker is
            // left with no selection.
            BillingStateModel = BillingStates?.FirstOrDefault(state => state.Id == model.BillingState);
            BillingUnitNumber = model.UnitNumber;
            ShowBillingAddress = billingStreet;
            BillingAddress2 = new Address
            {
                IsEditMode = true,
                Address1 = billingStreet,
                Address2 = model.BillingAddress2,
                City = model.BillingCity,
                State = model.BillingState,
                Zip = model.BillingZip
            };

            BalanceDueToday = model.FormattedCurrentBalance;
            BalanceDueFutureDate = model.FormattedFutureBalance;
            DisplayFutureDays = model.FutureDays.ToString();
            // A count of 1 reads "day"; 0, 2 or more read "days".
            DisplayFutureDaysPlural = model.FutureDays == 1 ? "day" : "days";
            DisplayFutureDaysAmount = model.DisplayFutureAmount.ToEnUsCurrencyFormat();
            DisplayCurrentBalanceVisibility = model.ShowCurrentBalance;
            // The current and future amounts are mutually exclusive, since the future one requires
            // ShowCurrentBalance to be false; the toggle appears only when both flags are on.
            DisplayFutureAmountVisibility = !model.ShowCurrentBalance && model.ShowHomeOwnerBalances;
            ShowBalanceToggle = model.ShowCurrentBalance && model.ShowHomeOwnerBalances;

            // A recurring eCheck plan may pay whatever balance is due on each date instead of an amount
            // (the payment message keeps these choices for recurring eChecks only).
            var recurringECheck = !IsOneTimePayment && Type == PaymentType.ECheck;
            // Both balance options are false for every one-time payment and for card plans,
            // whatever the server flags say.
            ShowAssessmentOption = recurringECheck && model.ShowPayAssessmentBalanceCheckBox && model.HasAssessments;
            ShowCurrentBalanceOption = recurringECheck && model.ShowPayCurrentBalanceCheckBox;
            ShowAssementHelpOption = ConfigService.ConfigDetails.AssessmentBalanceMessage.ShowHelpText;
            ShowCurrentBalanceHelpOption = ConfigService.ConfigDetails.CurrentBalanceMessage.ShowHelpText;

            // A one-time payment offers the balance due; split over sub-ledgers, each gets its own amount.
            ValidatablePaymentAmount.Value = (IsOneTimePayment && !IsLedgerFormEnabled ? (double)model.DisplayPayingAmount : 0).ToCurrency();
            // Validates the prefilled value at once so its valid state matches it; recurring and
            // sub-ledger forms start at 0 here.
            ValidatablePaymentAmount.Validate();

            if (IsSubLedgerEnabled)
            {
                // GetLedgers must fill Ledgers before handlers are attached; a null list attaches
                // none.
                GetLedgers();
                foreach (var item in Ledgers ?? Enumerable.Empty<Common.Models.Ledger.LedgerModel>())
                {
                    // Each sub-ledger amount re-checks submit, as the form's own entries do.
                    item.Amount.OnValidated += OnEntryValidated;
                }

                // A one-time payment, or a list with no enabled ledger, leaves the current
                // selection untouched.
                if (!IsOneTimePayment && Ledgers?.FirstOrDefault(ledger => ledger.IsEnabled) is { } ledger)
                {
                    // A recurring plan is applied to one sub-ledger: the first that takes recurring payments until another is picked.
                    SelectedAccount = ledger.Id;
                    SelectedText = ledger.DisplayText;
                    PrePaidColor = ledger.PrePaidColor;
                    OnlinePaymentColor = ledger.OnlinePaymentColor;
                }
            }

            // Runs after every assignment above, so the state it records includes all the loaded
            // values.
            InitializePristineState();
        }
    }
}
