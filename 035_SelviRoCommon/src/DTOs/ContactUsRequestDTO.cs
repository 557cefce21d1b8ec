/*
 * Holds the contact form payload that ContactUsServiceClient posts: sender details, association,
 * message text, property address and verification data.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Models.Contact
{
    public class ContactUsRequestDto
    {
        /// <summary>
        /// Creates an empty verification object so UserVerfication is non-null on a new instance
        /// until a caller replaces it.
        /// </summary>
        public ContactUsRequestDto()
        {
            UserVerfication = new UserVerificationDTO();
        }
        public string Name { get; set; }
        public string AssociationName { get; set; }
        public string eMail { get; set; }
        public string Telephone { get; set; }
        public string Details { get; set; }
        public int AssocID { get; set; }
        public string MessageType{get;set;}
        public int UserId { get; set; }
        public string FullMessage { get; set; }
        public string PropertyAddress { get; set; }
        public UserVerificationDTO UserVerfication { get; set; }
    }
}
