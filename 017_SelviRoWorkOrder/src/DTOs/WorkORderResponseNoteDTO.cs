/*
 * Result of saving a work order note: a Saved flag plus message lists, which stay null until
 * assigned.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderResponseNoteDTO : IResponseDTO
    {
        public bool Saved { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
