/*
 * Carries the fields of an e-check payment request: the two balance checkbox choices, routing and
 * account numbers with a confirmation copy, billing address and contact, amount and fee, and an
 * optional split across subledgers. Amount here is a double and FeeSetupId an int, while Fee stays
 * a string.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.Models.ECheck
{
    public interface IECheckRequestModel
    {
        bool PayAssessmentBalanceCheckBoxChecked { get; set; }

        bool PayCurrentBalanceCheckBoxChecked { get; set; }

        string AccountNumber { get; set; }

        string ConfirmAccountNumber { get; set; }

        string ConfirmationNumber { get; set; }

        double Amount { get; set; }

        string Fee { get; set; }

        int FeeSetupId { get; set; }

        string RoutingNumber { get; set; }

        string AccountType { get; set; }

        string BillingAddress1 { get; set; }

        string City { get; set; }

        string State { get; set; }

        string Zip { get; set; }

        string Email { get; set; }

        string Phone { get; set; }

        UserVerificationDTO UserVerficationDTO { get; set; }

        string PaymentId { get; set; }

        string TokenId { get; set; }

        int PaymentTypeId { get; set; }

        List<SubledgerPayment> SubledgerPayments { get; set; }

        #region Payabli Props

        /// <summary>
        /// Settable flags kept with the request under the Payabli region.
        /// </summary>
        bool IsPayabli { get; set; }
        bool IsAiCustomer { get; set; }

        #endregion
    }
}
