/*
 * Reply wrapping a list of ACCRequestResponseListDTO rows with the message lists; the constructor
 * and initializers leave all three lists empty on a new instance.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestResponseDetailDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public ACCRequestResponseDetailDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
            ACCRequestListDTO = new List<ACCRequestResponseListDTO>();
        }
        public List<ACCRequestResponseListDTO> ACCRequestListDTO { get; set; }
    }
}
