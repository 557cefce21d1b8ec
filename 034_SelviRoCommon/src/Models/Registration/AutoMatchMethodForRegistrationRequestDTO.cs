/*
 * Carries the account number, last name and tenant count for a registration auto-match request;
 * its validation and exception lists start empty, not null.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Models.Registration
{
    public class AutoMatchMethodForRegistrationRequestDTO : IResponseDTO
    {
        public string AccountNumber { get; set; }
        public string LastName { get; set; }
        public int NumTenant { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
