/*
 * Reply carrying the stored tenant-allowed flag, with validation and exception lists initialised
 * empty so callers can append without null checks.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Profile.DTOs
{
    public class TenantGetDataResponseDTO : IResponseDTO
    {

     public bool IsTenantAllowed { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
