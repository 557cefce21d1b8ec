/*
 * Carries an account's payment screen data: owner names and IDs, property and billing addresses,
 * current and future balances with their formatted and clamped display forms, payment blocking and
 * provider flags, Payabli setup values, checkbox visibility and state, and subledgers. The display
 * amounts are derived from the stored balances, so only PayingAmount and
 * PayingAmountAfterFutureDays need setting for the balance texts to follow.
 */
using SelviRo.Core.Utility;
using System;
using System.Collections.Generic;

namespace SelviRo.Payments.Models
{
    public class PaymentResponseModel
    {
        /// <summary>
        /// Builds a new list of four fixed account types on every read, with IDs 0 to 3 running
        /// from personal checking to business savings; changes to a returned list never persist.
        /// </summary>
        public List<AccountTypeModel> AccountTypes
        {
            get
            {
                return new List<AccountTypeModel>
                {
                    new AccountTypeModel() { AccountTypeID = 0, AccountDescription = "Personal Checking" },
                    new AccountTypeModel() { AccountTypeID = 1, AccountDescription = "Personal Savings" },
                    new AccountTypeModel() { AccountTypeID = 2, AccountDescription = "Business Checking" },
                    new AccountTypeModel() { AccountTypeID = 3, AccountDescription = "Business Savings" }
                };
            }
        }

        public string AccountNumber { get; set; }

        public string BillingName { get; set; }

        public string PropertyAddress1 { get; set; }

        public string PropertyAddress2 { get; set; }

        public string PropertyZipCode { get; set; }

        public string PropertyState { get; set; }

        public string PropertyCity { get; set; }

        /// <summary>
        /// Street numbers are ints here, while the address models hold them as strings.
        /// </summary>
        public int PropertyStreetNumber { get; set; }

        public string BillingAddress1 { get; set; }

        public string BillingAddress2 { get; set; }

        public int BillingStreetNumber { get; set; }

        public string BillingCity { get; set; }

        public string BillingState { get; set; }

        public string BillingZip { get; set; }

        public string BillingPhone { get; set; }

        public string BillingEmail { get; set; }

        // Presented as Remaining Balance under Account Balance Information
        public decimal PayingAmount { get; set; }

        /// <summary>
        /// Remaining Balance under Account Balance Information
        /// </summary>
        public string FormattedCurrentBalance => PayingAmount.ToEnUsCurrencyFormat();

        // Payment Amount under Amount to Pay Section
        public decimal DisplayPayingAmount => this.PayingAmount > 0 ? this.PayingAmount : Convert.ToDecimal("0.00");

        // Remaining Balance under Account Balance Information
        public decimal PayingAmountAfterFutureDays { get; set; }

        /// <summary>
        /// Date MMMM dd, 2017 Label under Account Balance Information
        /// </summary>
        public string FormattedFutureBalance => PayingAmountAfterFutureDays.ToEnUsCurrencyFormat();

        // Payment Amount December 05, 2017 under Amount to Pay Section Label
        public decimal DisplayFutureAmount => this.PayingAmountAfterFutureDays > 0 ? this.PayingAmountAfterFutureDays : Convert.ToDecimal("0.00");

        public int AssociationId { get; set; }

        public string FirstName { get; set; }

        public string HOId { get; set; }

        public string LastName { get; set; }

        // Some field can be removed since they are not used but have to keep it for compatibility with apps using services
        public bool IsAssociationPaymentBlocked { get; set; }

        /// <summary>
        /// Kept separate from IsAssociationPaymentBlocked above; this model does not combine the
        /// two.
        /// </summary>
        public bool IsPaymentBlocked { get; set; }

        public int BlockedPaymentOptions { get; set; }

        public bool IsECheckFeeTurnOffForRecurPayMent { get; set; }

        public bool DisAllowPayleasePaymentForOneTimePayment { get; set; }

        public string CustomerOwnCreditCardLink { get; set; }

        public bool DisAllowPayleasePaymentForRecurringPayment { get; set; }

        /// <summary>
        /// The RevoPay flags are split by method into two independent booleans.
        /// </summary>
        public bool IsRevoPayment { get; set; }

        public bool IsRevoPaymentForEcheck { get; set; }

        /// <summary>
        /// Payabli setup arrives as a group: the enabled flag, token, entry point, sandbox switch
        /// and component URL.
        /// </summary>
        public bool IsPayabli { get; set; }

        public string PayabliToken { get; set; }

        public string PayabliEntryPoint { get; set; }

        public bool UsePayabliSandbox { get; set; }

        public string PayabliComponentURL { get; set; }

        public string CustomerId { get; set; }

        public string UnitNumber { get; set; }

        public bool ShowCurrentBalance { get; set; }

        public bool ShowFutureBalance { get; set; }

        /// <summary>
        /// True only when future balances are enabled and FutureDays is positive; with
        /// ShowFutureBalance true and FutureDays 0 it is false.
        /// </summary>
        public bool ShowHomeOwnerBalances => ShowFutureBalance && FutureDays > 0;

        public int FutureDays { get; set; }

        /// <summary>
        /// Visibility and checked state are kept separately for each balance checkbox; the checked
        /// values line up with the same-named properties on PaymentModelBase.
        /// </summary>
        public bool ShowPayAssessmentBalanceCheckBox { get; set; }

        public bool ShowPayCurrentBalanceCheckBox { get; set; }

        public bool PayAssessmentBalanceCheckBoxChecked { get; set; }

        public bool PayCurrentBalanceCheckBoxChecked { get; set; }

        public bool ShowACHActiveFlag { get; set; }

        /// <summary>
        /// Always false here, unlike PaymentModelBase, where the same-named property is settable.
        /// </summary>
        public bool ShowAssementHelpOption => false;

        /// <summary>
        /// No list is created by default, so this stays null until assigned.
        /// </summary>
        public List<SubledgerModel> Subledgers { get; set; }
        
        public bool HasAssessments { get; set; }
    }
}
