/*
 * Response for the violations list call: the rows plus the validation and exception message lists
 * the service may return.
 */
using SelviRo.Violations.Models;
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Violations.DTOs
{
    public class ViolationsResponseDTO : IResponseDTO
    {
        public List<ViolationsListDTO> ListViolationsListDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
