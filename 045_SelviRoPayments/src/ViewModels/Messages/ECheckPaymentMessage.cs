/*
 * Carries an eCheck payment, adding bank account type, routing and account numbers, a request
 * model, and the same recurring, fee-waiver and subledger fields as the credit-card message.
 * Fixing Type to ECheck is what lets the base class's assessment-balance and current-balance
 * options apply, once Frequency is Recurring.
 */
using System;
using System.Collections.Generic;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.ECheck;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using Xamarin.CommunityToolkit.Extensions;

namespace SelviRo.Payments.ViewModels.Messages
{
    public class ECheckPaymentMessage : PaymentMessage, IECheckPaymentMessage
    {
        public override PaymentType Type
        {
            get { return PaymentType.ECheck; }
        }


        public AccountTypeModel BankAccountType { get; set; }

        public IECheckRequestModel Model { get; set; }

        public string RoutingNumber { get; set; }

        public string BankAccountNumber { get; set; }

        public string FrequencyId { get; set; }

        public RecurringPaymentDates RecurringPaymentDates { get; set; }

        public bool IsRenewPlan { get; set; }

        public bool IsECheckFeeWaived { get; set; }

        public bool IsECheckFeeTurnOffForRecurPayMent { get; set; }

        public List<SubledgerPayment> SubledgerPayments { get; set; }
    }
}
