/*
 * Result of creating a work order: a Saved flag, the new order's id as a string, and message lists
 * left null until set.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderResponseDTO : IResponseDTO
    {
        public bool Saved { get; set; }
        public string WorkOrderID { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
