/*
 * Carries a credit-card payment through the payment screens, adding card, expiry, fee-model,
 * payload, recurring-schedule and subledger data to the shared PaymentMessage fields. Type is
 * fixed to CreditCard, so the base PayAssessmentBalance and PayCurrentBalance flags always read
 * false and PaymentAmount returns whatever amount was set.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.Utility;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using Xamarin.CommunityToolkit.Extensions;

namespace SelviRo.Payments.ViewModels.Messages
{

    public class CreditCardPaymentMessage : PaymentMessage, ICreditCardPaymentMessage
    {
        private string _creditCardNumber;

        public string VerifyPaymentInformationText
        {
            get { return PaymentStringResources.Payments_VerifyYourPaymentInformation; }
        }

        public override PaymentType Type
        {
            get { return PaymentType.CreditCard; }
        }

        public IDictionary<string, object> Payload { get; set; }

        public IRevoPayFeeModel RevoPayFeeModel { get; set; }

        public string ExpirationDateMMYY { get; set; }

        public CreditCard CreditCardCompany { get; set; }

        public string CreditCardNumber
        {
            get
            {
                // Only the last four characters are exposed while the full value stays in the
                // field; "4111111111111111" reads as "1111", and null, empty or three-character
                // input reads as an empty string.
                return !IsIt.NullOrEmpty(_creditCardNumber) && _creditCardNumber.Length >= 4 ? _creditCardNumber.Substring(_creditCardNumber.Length - 4) : "";
            }
            set { _creditCardNumber = value; }
        }

        public string FrequencyId { get; set; }

        public RecurringPaymentDates RecurringPaymentDates { get; set; }

        public bool IsRenewPlan { get; set; }

        public bool IsECheckFeeWaived { get; set; }

        public bool IsECheckFeeTurnOffForRecurPayMent { get; set; }

        public List<SubledgerPayment> SubledgerPayments { get; set; }
    }
}
