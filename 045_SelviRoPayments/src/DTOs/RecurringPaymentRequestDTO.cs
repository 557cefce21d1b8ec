/*
 * Input for creating or editing a recurring payment. It carries payer, bank and billing details,
 * the amount and fee as strings, the frequency, up to four plan dates with their ids, balance
 * checkbox states, a subledger split and verification data. No reference property is created here,
 * so UserVerficationDTO and SubledgerPayments start null, and the four plan dates start at
 * DateTime.MinValue.
 */
using SelviRo.Core.DTOs;
using SelviRo.Payments.Models;
using System;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentRequestDTO : IRequestDto
    {
        public string CustomerID { get; set; }
        public string AccountNumber { get; set; }
        public string ConfirmAccountNumber { get; set; }
        /// <summary>
        /// Amount and Fee are text, while FeeSetupId below is an int.
        /// </summary>
        public string Amount { get; set; }
        public string Fee { get; set; }
        public int FeeSetupId { get; set; }
        public string RoutingNumber { get; set; }
        public string Account { get; set; }
        public string AccountType { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string BillingAddress { get; set; }
        public string BillingAddress1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string IPAddress { get; set; }
        public string AssocCode { get; set; }
        public string Day { get; set; }
        public string UserAuditLogID { get; set; }
        public string PaymentType { get; set; }
        public string ConfirmationNumber { get; set; }
        public string PaymentAction { get; set; }
        public string Frequency { get; set; }
        public DateTime PaymentPlanD1 { get; set; }
        public DateTime PaymentPlanD2 { get; set; }
        public DateTime PaymentPlanD3 { get; set; }
        public DateTime PaymentPlanD4 { get; set; }
        public bool IsRenewPlan { get; set; }
        public bool PayAssessmentBalanceCheckBoxChecked { get; set; }
        public bool PayCurrentBalanceCheckBoxChecked { get; set; }
        /// <summary>
        /// PaymentID and the four date ids mirror the id fields of RecurringPaymentEditDTO and
        /// RecurringPaymentDate, so an edited plan can be sent back with the same identifiers.
        /// </summary>
        public string PaymentID { get; set; }
        public string PaymentDate1ID { get; set; }
        public string PaymentDate2ID { get; set; }
        public string PaymentDate3ID { get; set; }
        public string PaymentDate4ID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public List<SubledgerPayment> SubledgerPayments { get; set; }
        public bool IsPayabli { get; set; }
    }
}
