/*
 * Validation and exception message lists a response returns; PhoneNumberResponseDTO and
 * ResponseDTO implement it.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public interface IResponseDTO
    {
        List<ValidationMessage> ValidationMessages { get; set; }
        List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
