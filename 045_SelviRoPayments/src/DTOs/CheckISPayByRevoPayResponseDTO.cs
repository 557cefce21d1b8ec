/*
 * Response for the RevoPay availability check. IsRevoPayEnable defaults to false, and the
 * validation and exception lists start empty rather than null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class CheckISPayByRevoPayResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Runs after the property initializers and replaces their lists with fresh empty ones.
        /// </summary>
        public CheckISPayByRevoPayResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public bool IsRevoPayEnable { get; set; }
    }
}
