/*
 * Work order list returned by a fetch-all call; the message lists stay null until set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderListResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Maps this property to and from the JSON name ListWorkOrderListDTO.
        /// </summary>
        [JsonProperty("ListWorkOrderListDTO")]
        public List<WorkOrderDto> WorkOrderDtoList { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
