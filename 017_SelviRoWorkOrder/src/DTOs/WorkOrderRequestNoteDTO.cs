/*
 * Request to add a note to a given work order, with user verification.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderRequestNoteDTO : IRequestDto
    {
        public string Note { get; set; }
        public string WorkOrderID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
 
}
