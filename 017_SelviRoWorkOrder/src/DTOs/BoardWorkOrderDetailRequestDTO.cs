/*
 * Request naming one work order by ID; the constructor gives every new instance an empty, non-null
 * UserVerficationDTO.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderDetailRequestDTO : IRequestDto
    {
        public BoardWorkOrderDetailRequestDTO()
        {
            this.UserVerficationDTO = new UserVerificationDTO { };
        }
        public string WorkOrderID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
