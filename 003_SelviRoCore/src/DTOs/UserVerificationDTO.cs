/*
 * Identifies a user and property for a request and carries request-specific values such as a date
 * range, a payment amount and display details; IRequest and IRequestDto expose it.
 */
namespace SelviRo.Core.DTOs
{
    public class UserVerificationDTO
    {
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public string WebLoginID { get; set; }
        public string PropertyID { get; set; }
        public string PropertyID2 { get; set; }
        public string AssociationID { get; set; }
        /// <summary>
        /// FromDate and ToDate are plain strings, and nothing here parses or validates them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string VELBERELName { get; set; }
        public string VELBERELServerName { get; set; }
        public decimal PaymentAmount { get; set; } 
        public string AccountNumber { get; set; }
        public string AssociationName { get; set; }
        public string PropertyAddress { get; set; }
        public string DisplayPropertyAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IPAddress { get; set; }
    }
}
