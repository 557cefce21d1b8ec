/*
 * Outcome of saving a note, shaped as an IResponseDTO: a saved flag plus lists of validation and
 * exception messages.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Violations.Models
{
    public class ViolationsNoteResponseDTO : IResponseDTO
    {
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
