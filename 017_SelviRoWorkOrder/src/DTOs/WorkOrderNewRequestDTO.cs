/*
 * New work order request that, besides description and note, names a category and a maintenance
 * item, giving the item both by name and by string id.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderNewRequestDTO : IRequestDto
    {
        public string Description { get; set; }
        public string Note { get; set; }
        public string CategoryName { get; set; }
        public string MaintenanceItem { get; set; }
        public string MaintenanceItemID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
