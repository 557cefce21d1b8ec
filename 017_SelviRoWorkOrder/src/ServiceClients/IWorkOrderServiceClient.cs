/*
 * Async contract for work order calls, in which each method returns a Task of one of the response
 * DTOs above. Most methods take plain string ids or text, while AddWorkOrderAttachment and
 * AddWorkOrderNew take whole request objects. AddWorkOrder and AddWorkOrderNew return the same
 * WorkOrderResponseDTO.
 */
using SelviRo.WorkOrder.DTOs;
using System.Threading.Tasks;
using SelviRo.WorkOrder.Models;

namespace SelviRo.WorkOrder.ServiceClients
{
    public interface IWorkOrderServiceClient
    {
      
        Task<WOStatusReponseDTO> GetWorkOrderStatusList();
        Task<WorkOrderListResponseDTO> GetAllWorkOrder();
        Task<WorkOrderResponseDTO> AddWorkOrder(string description, string note);
        Task<WorkOrderDetailResponseDTO> GetWorkOrderById(string workOrderId);
        Task<WorkOrderResponseNoteDTO> AddWorkOrderComment(string workOrderId, string note);
        Task<WorkOrderAttachmentResponseDTO> AddWorkOrderAttachment(WorkOrderAttachmentRequest workOrderRequest);
        /// <summary>
        /// Needs both the work order id and the attachment id to select a single attachment.
        /// </summary>
        Task<WorkOrderAttachmentDetailResponseDTO> GetWorkOrderAttachment(string workOrderId, string workOrderAttachmentId);
        Task<CheckPortfolioModuleEnableResponseDTO> CheckPortfolioModuleEnable();
        Task<PortfolioMaintenanceItemCategoryResponseDTO> PortfolioMaintenanceItemCategory();
        Task<PortfolioMaintenanceItemByAssocResponseDTO> GetPortfolioMaintenanceItemByAssoc(string categoryId);
        Task<ResponsibilityOfMaintenanceItemByIDResponseDTO> GetResponsibilityOfMaintenanceItemById(string maintenanceItemId);
        Task<WorkOrderResponseDTO> AddWorkOrderNew(WorkOrderNewRequestDTO workOrderRequest);
    }
}
