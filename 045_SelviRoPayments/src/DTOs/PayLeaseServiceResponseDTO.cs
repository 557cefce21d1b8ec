/*
 * Response holding a PayLeaseURL, null until set. The constructor creates the validation and
 * exception lists empty, so callers can add messages without null checks.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class PayLeaseServiceResponseDTO : IResponseDTO
    {
        public PayLeaseServiceResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string PayLeaseURL { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
