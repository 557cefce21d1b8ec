/*
 * Holds the same save-outcome fields as ViolationsNoteResponseDTO, but does not implement
 * IResponseDTO.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Violations.Models
{
    public class ViolationsNoteResponseModel
    {
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
