/*
 * Describes a flat payment request as settable properties: payer identity, billing address, bank
 * routing and account details, amount and fee, and tracking ids such as payment, token, customer
 * and audit log. Every member except PaymentTypeID and UserVerficationDTO is a string, so Amount
 * and Fee travel as text and any numeric parsing is up to the reader.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Payments.DTOs
{
    public interface IPaymentRequestDTO
    {
        int PaymentTypeID { get; set; }
        string Account { get; set; }
        string AccountNumber { get; set; }
        string AccountType { get; set; }
        string Amount { get; set; }
        string AssocCode { get; set; }
        string BillingAddress { get; set; }
        string BillingAddress1 { get; set; }
        string City { get; set; }
        string ConfirmAccountNumber { get; set; }
        string ConfirmationNumber { get; set; }
        string CustomerID { get; set; }
        string Day { get; set; }
        string Email { get; set; }
        string Fee { get; set; }
        string FirstName { get; set; }
        string IPAddress { get; set; }
        string LastName { get; set; }
        string PaymentAction { get; set; }
        string PaymentID { get; set; }
        string PaymentType { get; set; }
        string Phone { get; set; }
        string RoutingNumber { get; set; }
        string State { get; set; }
        string TokenID { get; set; }
        string UserAuditLogID { get; set; }
        string Zip { get; set; }
        UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
