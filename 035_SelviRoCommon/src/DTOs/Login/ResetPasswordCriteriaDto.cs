/*
 * Holds the reset email as typed and its encrypted copy, which ResetPasswordService fills.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Common.DTOs.Login
{
    public class ResetPasswordCriteriaDto:DtoBase
    {
        public string ResetEmail { get; set; }
        public string EmailAddressResetPassword { get; set; }
    }
}
