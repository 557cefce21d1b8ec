/*
 * Review step before submitting, merging the payment, address, options, header and recurring
 * verification contracts. It exposes bank and card details both raw and masked, billing parts, fee
 * notice texts, and flags choosing the card or e-check and recurring or one-time sections, plus
 * final authorization text and subledger details.
 */
using SelviRo.Core.Templates;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.ECheck;
using System.Collections.ObjectModel;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPaymentVerificationViewModel: IPaymentViewModel, IPropertyAddressViewModel, IPaymentOptionsViewModel, IPaymentsHeaderViewModel, IRecurringVerificationViewModel
    {
        /// <summary>
        /// Settable, unlike most read-only members around it.
        /// </summary>
        IAddress PropertyAddress2 { get; set; }

        string BadResult { get; }

        bool IsBillingSameAsProperty { get; set; }

        bool ShowConvenienceFeeNotice { get; }

        string RoutingNumber { get; }

        string BankAccountNumber { get; }

        /// <summary>
        /// The masked and raw numbers are separate members, so a view can bind to the masked form
        /// alone.
        /// </summary>
        string MaskedBankAccountNumber { get; }

        AccountTypeModel BankAccountType { get; }

        string CreditCardNumber { get; }

        string MaskedCreditCardNumber { get; }

        string ExpirationDateMMYY { get; }

        string BillingAddress { get; }

        string BillingCity { get; }

        string BillingState { get; }

        string BillingZip { get; }

        string ConvenienceFeeNotice { get; }

        string ConvenienceFeeNoticeWarning { get; }

        //view properties
        bool ShowCreditCard { get; }

        bool ShowECheck { get; }

        bool ShowRecurring { get; }

        bool ShowOneTime { get; }

        string FinalAuthorizationText { get; }

        bool IsAiCustomer { get; }

        bool IsSubLedgerEnabled { get; set; }

        ObservableCollection<SubledgerPayment> PaymentDetails { get; set; }
    }
}
