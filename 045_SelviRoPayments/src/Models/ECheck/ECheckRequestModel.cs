/*
 * Every member is a plain auto-property without logic or validation. Nothing here compares
 * AccountNumber with ConfirmAccountNumber or checks RoutingNumber, so each field holds whatever
 * the page sets, null included.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.Models.ECheck
{
    /// <summary>
    /// A one-time e-check payment as the e-check page fills it; the module maps it to
    /// PaymentRequestDTO (Amount in "N" format).
    /// </summary>
    public class ECheckRequestModel : IECheckRequestModel
    {
        public bool PayAssessmentBalanceCheckBoxChecked { get; set; }
        public bool PayCurrentBalanceCheckBoxChecked { get; set; }
        public string Account { get; set; }
        public string AccountNumber { get; set; }
        public string ConfirmAccountNumber { get; set; }
        public string ConfirmationNumber { get; set; }
        public double Amount { get; set; }
        public string AssocCode { get; set; }
        /// <summary>
        /// FeeResponse carries both the fee and its setup id as strings. Here Fee stays text, while
        /// FeeSetupId is an int.
        /// </summary>
        public string Fee { get; set; }
        public int FeeSetupId { get; set; }
        public string RoutingNumber { get; set; }
        public string AccountType { get; set; }
        public string BillingAddress { get; set; }
        public string BillingAddress1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string CustomerId { get; set; }
        public string Day { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IPAddress { get; set; }
        public string PaymentAction { get; set; }
        public string PaymentType { get; set; }
        public string UserAuditLogID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public string PaymentId { get; set; }
        public string TokenId { get; set; }
        public int PaymentTypeId { get; set; }
        /// <summary>
        /// There is no initialiser, so this is null until it is set, not an empty list.
        /// </summary>
        public List<SubledgerPayment> SubledgerPayments { get; set; }
        public bool IsPayabli { get; set; }
        public bool IsAiCustomer { get; set; }
    }
}
