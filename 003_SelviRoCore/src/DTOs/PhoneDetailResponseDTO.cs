/*
 * Returns the phone fields inherited from PhoneNumberDTO together with a tenant-section flag and
 * validation and exception message lists.
 */
using SelviRo.Core.Models.Common;
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class PhoneDetailResponseDTO : PhoneNumberDTO, IResponseDTO
    {
        public PhoneDetailResponseDTO()
        {
            // Both lists start empty rather than null, so entries can be added right away.
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public bool ShowTenantSection { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; }

        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
