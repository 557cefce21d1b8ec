/*
 * Result of saving a temporary request: the ID it was given and whether the save succeeded, along
 * with any messages.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestTempResponseDTO : IResponseDTO
    {
        public int TempACCRequestID { get; set; }
        public bool IsSaved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

    }
}
