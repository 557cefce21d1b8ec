/*
 * Reply for the full request list, holding two flags, the ACCRequestListDTO rows and the message
 * lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestDetailDTO : IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        public ACCRequestDetailDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
            // All three lists start empty, so a reply that leaves one out still gives an empty
            // list.
            ACCRequestListDTO = new List<ACCRequestListDTO>();
        }
      
        /// <summary>
        /// AccRequestServices.GetAllACCRequests maps only ACCRequestListDTO, so these flags and the
        /// message lists are dropped there.
        /// </summary>
        public bool IsCustomACCRequest { get; set; }
        public bool IsACCRequestFee { get; set; }

        public List<ACCRequestListDTO> ACCRequestListDTO { get; set; }
    }
}
