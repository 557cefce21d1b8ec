/*
 * Reply to an attachment upload, holding the new link ID, the request ID, a Save flag, and message
 * lists that start empty.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestResponseAttachmentDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        public ACCRequestResponseAttachmentDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public string ImageLinkID { get; set; }
        public string RequestID { get; set; }
        /// <summary>
        /// AccRequestServices overwrites Save with whether ImageLinkID is non-null, so its value as
        /// received is not what callers see.
        /// </summary>
        public bool Save { get; set; }
    }
}
