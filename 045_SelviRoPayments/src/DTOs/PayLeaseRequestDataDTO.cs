/*
 * Bundles the identifiers, payer name and amount for a PayLease request. Every field except
 * CustomerId is a string, so Amount arrives as text and must be parsed before any arithmetic.
 */
namespace SelviRo.Payments.DTOs
{
    public class PayLeaseRequestDataDTO
    {
        public string PaymentId { get; set; }
        public string PayLeaseSecrateKey { get; set; }
        public int CustomerId { get; set; }
        public string ExternalManagementId { get; set; }
        public string PropertyId { get; set; }
        public string ResidentId { get; set; }
        public string AccountId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Amount { get; set; }
    }
}
