/*
 * Carries broadcast messages as MessageDetailDTO items plus validation and exception lists; the
 * message list has no initializer and may be null.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.DTOs
{
    public class BroadcastMessageResponseDTO:IResponseDTO
    {
        public List<MessageDetailDTO> ListMessageDetailDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
