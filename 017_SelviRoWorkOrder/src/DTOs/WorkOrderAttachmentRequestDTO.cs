/*
 * Adds user verification to the WorkOrderAttachmentRequest model so it can be sent as a request
 * DTO.
 */
using SelviRo.Core.DTOs;
using SelviRo.WorkOrder.Models;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderAttachmentRequestDTO: WorkOrderAttachmentRequest, IRequestDto
    {
       public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
