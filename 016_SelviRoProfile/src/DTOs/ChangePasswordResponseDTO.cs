/*
 * Result of the login-change call. ProfileServiceClient reads only PasswordChanged, and both
 * message lists start empty rather than null.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Profile.DTOs
{
    public class ChangePasswordResponseDTO : IResponseDTO
    {
        public bool PasswordChanged { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
