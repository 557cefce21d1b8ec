/*
 * A base type holding exception and validation message lists, both typed as ServiceResponseDto
 * entries.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class DtoBase
    {
        public List<ServiceResponseDto> ExceptionMessages { get; set; }

        public List<ServiceResponseDto> ValidationMessages { get; set; }
    }
}
