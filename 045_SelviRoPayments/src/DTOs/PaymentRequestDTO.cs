/*
 * Input for a one-time payment. It implements both IPaymentRequestDTO and IRequestDto, so one
 * object satisfies either contract. Amount and Fee arrive as strings and need parsing by whoever
 * consumes them, while PaymentTypeID and FeeSetupId are ints. UserVerficationDTO is created on
 * construction, but SubledgerPayments stays null unless assigned.
 */
using SelviRo.Core.DTOs;
using SelviRo.Payments.Models;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class PaymentRequestDTO : IPaymentRequestDTO, IRequestDto
    {
        public UserVerificationDTO UserVerficationDTO { get; set; } = new UserVerificationDTO();
        public int PaymentTypeID { get; set; }
        public string Account { get; set; }
        public string AccountNumber { get; set; }
        public string AccountType { get; set; }
        public string Amount { get; set; }
        public string AssocCode { get; set; }
        public string BillingAddress { get; set; }
        public string BillingAddress1 { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Held beside AccountNumber so the two entries can be compared; nothing in this class
        /// checks that they match.
        /// </summary>
        public string ConfirmAccountNumber { get; set; }
        public string ConfirmationNumber { get; set; }
        public string CustomerID { get; set; }
        public string Day { get; set; }
        public string Email { get; set; }
        public string Fee { get; set; }
        public int FeeSetupId { get; set; }
        public string FirstName { get; set; }
        public string IPAddress { get; set; }
        public string LastName { get; set; }
        public string PaymentAction { get; set; }
        public string PaymentID { get; set; }
        public string PaymentType { get; set; }
        public string Phone { get; set; }
        public string RoutingNumber { get; set; }
        public string State { get; set; }
        public string TokenID { get; set; }
        public string UserAuditLogID { get; set; }
        public string Zip { get; set; }
        /// <summary>
        /// Null, not empty, when the caller sends no subledger split.
        /// </summary>
        public List<SubledgerPayment> SubledgerPayments { get; set; }
        public string StoredMethodId { get; set; }
        /// <summary>
        /// Both gateway flags default to false when the caller leaves them out.
        /// </summary>
        public bool IsPayabli { get; set; }
        public bool IsAiCustomer { get; set; }
    }
}
