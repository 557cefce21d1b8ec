/*
 * Carries the result of a customer-type check, along with any validation and exception messages,
 * under the shared response contract.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class CustomerResponseDTO : IResponseDTO
    {
        public bool Is_AI_Customer { get; set; }
        /// <summary>
        /// Both message lists start empty rather than null when not assigned.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
