/*
 * Data for building a payment screen: account, property and billing details, the amount due, block
 * flags, gateway settings for RevoPay, PayLease and Payabli, and balance display options with
 * subledgers. The constructor creates the validation, exception and account type lists empty.
 * Subledgers is left null, so code that reads it should allow for null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class PaymentResponseDTO
    {
        public PaymentResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
            AccountTypes = new List<AccountTypeDTO>();
        }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
        public List<AccountTypeDTO> AccountTypes { get; set; }
        public string AccountNumber { get; set; }
        public string BillingName { get; set; }
        public string PropertyAddress1 { get; set; }
        public string PropertyAddress2 { get; set; }
        public string PropertyZipCode { get; set; }
        public string PropertyState { get; set; }
        public string PropertyCity { get; set; }
        /// <summary>
        /// Street numbers are ints held apart from the address lines, and default to 0 when not
        /// filled.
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
        public decimal PayingAmount { get; set; }
        public int AssociationID { get; set; }
        public string FirstName { get; set; }
        public string HOID { get; set; }
        public string LastName { get; set; }
        public bool IsAssociationPaymentBlocked { get; set; }
        public bool IsPaymentBlocked { get; set; }
        /// <summary>
        /// An int rather than a flag like the two above it, so it can hold more than a yes or no
        /// value.
        /// </summary>
        public int BlockedPaymentOptions { get; set; }
        public bool IsECheckFeeTurnOffForRecurPayMent { get; set; }
        public bool DisAllowPayleasePaymentForOneTimePayment { get; set; }
        public string CustomerOwnCreditCardLink { get; set; }
        public bool DisAllowPayleasePaymentForRecurringPayment { get; set; }
        public bool IsRevoPayment { get; set; }
        public bool IsRevoPaymentForEcheck { get; set; }
        public bool IsPayabli { get; set; }
        /// <summary>
        /// The token, entry point, sandbox switch and component URL travel together with IsPayabli.
        /// Each is null or false unless set.
        /// </summary>
        public string PayabliToken { get; set; }
        public string PayabliEntryPoint { get; set; }
        public bool UsePayabliSandbox { get; set; }
        public string PayabliComponentURL { get; set; }
        public string CustomerId { get; set; }
        public string UnitNumber { get; set; }
        public bool ShowCurrentBalance { get; set; }
        public bool ShowFutureBalance { get; set; }
        /// <summary>
        /// Goes with PayingAmountAfterFutureDays; both read 0 when unset.
        /// </summary>
        public int FutureDays { get; set; }
        public decimal PayingAmountAfterFutureDays { get; set; }
        /// <summary>
        /// The Show flags decide whether each checkbox appears, and the Checked flags give its
        /// starting state. All four default to false.
        /// </summary>
        public bool ShowPayCurrentBalanceCheckBox { get; set; }
        public bool ShowPayAssessmentBalanceCheckBox { get; set; }
        public bool PayAssessmentBalanceCheckBoxChecked { get; set; }
        public bool PayCurrentBalanceCheckBoxChecked { get; set; }
        public bool ShowACHActiveFlag { get; set; }
        /// <summary>
        /// Unlike AccountTypes, this list is not created by the constructor.
        /// </summary>
        public List<SubledgerDTO> Subledgers { get; set; }
        public bool HasAssessments { get; set; }
    }
}
