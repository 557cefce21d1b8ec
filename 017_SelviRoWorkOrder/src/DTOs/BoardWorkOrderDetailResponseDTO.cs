/*
 * Wraps one BoardWorkOrderDTO. Both message lists start empty, so callers can add to them without
 * a null check, while the payload stays null until set.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderDetailResponseDTO:IResponseDTO
    {
        public BoardWorkOrderDTO BoardWorkOrderResponseDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage> { };
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage> { };
    }
}
