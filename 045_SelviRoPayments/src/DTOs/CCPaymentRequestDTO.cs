/*
 * Carries the fields for a single card or bank payment: payer identity, billing contact, amount
 * and fee, account details, audit and confirmation references, and the caller's verification data.
 * It is a bare property bag with no logic, and unlike the other request types here it implements
 * no interface.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public class CCPaymentRequestDTO
    {
        #region [Prop's]
        public string CustomerID { get; set; }
        
        /// <summary>
        /// Amount and Fee are strings, so parsing and range checks fall to whatever code consumes
        /// this object.
        /// </summary>
        public string Amount { get; set; }

        public string Fee { get; set; }

        public string RoutingNumber { get; set; }

        public string Account { get; set; }

        public string AccountType { get; set; }
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string BillingAddress { get; set; }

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


        /// <summary>
        /// Not set by this class, so it stays null until the caller assigns it.
        /// </summary>
        public UserVerificationDTO UserVerficationDTO { get; set; }

        public string PaymentID { get; set; }

        public string TokenID { get; set; }
        #endregion

    }
}
