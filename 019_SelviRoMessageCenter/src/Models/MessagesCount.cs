/*
 * Holds the unread inbox count in two shapes: a service-level DTO that also carries validation and
 * exception messages, and a bare model with only the count.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.MessageCenter.Models
{
    /// <summary>
    /// The number of unread messages in the inbox.
    /// </summary>
    public class MessagesCountResponseDTO : IResponseDTO
    {
        public int InboxCount { get; set; }
        /// <summary>
        /// Both message lists start empty rather than null, so callers can enumerate them or add to
        /// them without a null check.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }

    public class MessagesCountResponseModel
    {
        public int InboxCount { get; set; }
    }
}
