/*
 * Carries everything needed to set up or renew a recurring card payment: payer and billing
 * details, amount and fee, the schedule's frequency, up to four plan dates with their IDs, a token
 * or stored method reference, optional subledger splits and the caller's verification data. It
 * holds no logic, so every check is left to the code that receives it.
 */
using SelviRo.Core.DTOs;
using SelviRo.Payments.Models;
using System;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class CCRecurringPaymentRequestDTO : IRequestDto
    {
        public string CustomerID { get; set; }
        public string Amount { get; set; }
        public string Fee { get; set; }
        /// <summary>
        /// FeeSetupId is an int while Fee is a string, so an unset ID reads as 0 rather than null.
        /// </summary>
        public int FeeSetupId { get; set; }
        public string TokenID { get; set; }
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
        /// <summary>
        /// These DateTime fields are not nullable, so any plan date left unset reads as
        /// DateTime.MinValue rather than null, and consumers must treat that value as absent.
        /// </summary>
        public DateTime PaymentPlanD1 { get; set; }
        public DateTime PaymentPlanD2 { get; set; }
        public DateTime PaymentPlanD3 { get; set; }
        public DateTime PaymentPlanD4 { get; set; }
        /// <summary>
        /// Defaults to false when the caller does not set it.
        /// </summary>
        public bool IsRenewPlan { get; set; }
        public string PaymentID { get; set; }
        public string PaymentDate1ID { get; set; }
        public string PaymentDate2ID { get; set; }
        public string PaymentDate3ID { get; set; }
        public string PaymentDate4ID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
        /// <summary>
        /// Not initialized here, so it is null unless the caller supplies a list.
        /// </summary>
        public List<SubledgerPayment> SubledgerPayments { get; set; }
        public bool IsPayabli { get; set; }
        public string StoredMethodId { get; set; }

    }
}
