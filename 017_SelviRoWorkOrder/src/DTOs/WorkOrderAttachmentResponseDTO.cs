/*
 * Outcome of adding an attachment: a Saved flag and message lists, with the lists null until
 * assigned.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderAttachmentResponseDTO : IResponseDTO
    {
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
