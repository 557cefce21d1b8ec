/*
 * Reports whether a contact message was saved, with validation and exception lists that start
 * empty.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.DTOs
{
    public class ContactUsResponseDTO:IResponseDTO
    {
        public bool IsSaved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
