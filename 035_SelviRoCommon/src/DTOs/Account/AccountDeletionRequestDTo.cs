/*
 * Carries the user's verification details for an account deletion request.
 */
using SelviRo.Core.DTOs;


namespace SelviRo.Common.DTOs.Account
{
    public class AccountDeletionRequestDTo
    {
        public UserVerificationDTO UserVerficationDTO { get; set; }    
    }
}
