/*
 * State list response; none of its three lists is initialized, so each is null until assigned.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class StateListResponseDTO
    {
        public List<StateDTO> LstStates { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
    }
}
