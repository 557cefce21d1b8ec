/*
 * Reply to a tenant setting save, where IsDataSaved gives the outcome and both message lists start
 * empty rather than null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Profile.DTOs
{
    public class TenantDataSaveResponseDTO : IResponseDTO
    {
        public bool IsDataSaved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
