/*
 * Work order list plus an update flag; unlike the other responses it does not implement
 * IResponseDTO, and only the message lists start non-null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderResponseDTO
    {
        public List<BoardWorkOrderDTO> ListBoardWorkOrderResponseDTO { get; set; }
        public bool IsUpdateAllowed { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage> { };
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage> { };
    }
}
