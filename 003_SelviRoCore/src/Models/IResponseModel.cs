/*
 * Validation and exception message lists a model carries; BaseModel implements it.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    public interface IResponseModel
    {
        List<ValidationMessage> ValidationMessages { get; set; }
        List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
