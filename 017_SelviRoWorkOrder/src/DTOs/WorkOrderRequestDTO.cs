/*
 * Basic work order creation request: description, note and user verification.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderRequestDTO : IRequestDto
    {

        public string Description { get; set; }
        public string Note { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }

}
