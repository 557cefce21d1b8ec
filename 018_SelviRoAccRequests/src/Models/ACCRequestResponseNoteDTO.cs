/*
 * Carries the result of saving an ACC request note, plus any validation and exception messages,
 * through IResponseDTO.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.Models
{
    public class ACCRequestResponseNoteDTO : IResponseDTO
    {
        /// <summary>
        /// The constructor creates both message lists so callers can add to them or read them
        /// without a null check.
        /// </summary>
        public ACCRequestResponseNoteDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public bool Saved { get; set; }
        public string ACCRequestID { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get;  set; }
    }
}
