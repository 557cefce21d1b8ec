/*
 * Turns each work order operation into one POST call inherited from ServiceClientBase. Most
 * methods build a request DTO from their arguments, send it to a path from ServiceUrls, and return
 * the typed response unchanged. IDs are forwarded exactly as received, so any encryption has to
 * happen in the caller, as WorkOrderService does. The class has no fields, so its methods share no
 * state and may be called in any order. Two portfolio maintenance calls use
 * PostUnencryptedAssociation instead of Post, and the last argument is false only for the three
 * methods that add a work order or an attachment.
 */
using System.Threading.Tasks;
using SelviRo.WorkOrder.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.WorkOrder.Models;

namespace SelviRo.WorkOrder.ServiceClients
{
    public class WorkOrderServiceClient : ServiceClientBase, IWorkOrderServiceClient
    {

        public async Task<WOStatusReponseDTO> GetWorkOrderStatusList()
        {
            // The status list and all-work-orders calls send no request DTO and use the
            // two-argument Post form.
            return await Post<WOStatusReponseDTO>(ServiceUrls.GetWorkOrderStatusListUrl, true);
        }

        public async Task<WorkOrderListResponseDTO> GetAllWorkOrder()
        {
            return await Post<WorkOrderListResponseDTO>(ServiceUrls.GetAllWorkOrdersUrl,true);
        }

        public async Task<WorkOrderResponseDTO> AddWorkOrder(string description, string note)
        {
            WorkOrderRequestDTO requestDTO = new WorkOrderRequestDTO
            {
				Description = description,
				Note = note
            };
            // Only description and note are set; any other fields of the request keep their
            // defaults.
            return await Post<WorkOrderResponseDTO>(ServiceUrls.AddWorkOrderUrl,requestDTO, false);
        }

        public async Task<WorkOrderDetailResponseDTO> GetWorkOrderById(string workOrderId)
        {
            WorkOrderDetailRequestDTO requestDTO = new WorkOrderDetailRequestDTO
            {
                WorkOrderID = workOrderId
            };
            return await Post<WorkOrderDetailResponseDTO>(ServiceUrls.GetWorkOrderDetailsByIdUrl, requestDTO, true);
        }

        public async Task<WorkOrderResponseNoteDTO> AddWorkOrderComment(string workOrderId, string note)
        {
            WorkOrderRequestNoteDTO requestDTO = new WorkOrderRequestNoteDTO
            {
                WorkOrderID = workOrderId,
                Note = note
            };
            return await Post<WorkOrderResponseNoteDTO>(ServiceUrls.AddWorkOrderCommentUrl, requestDTO, true);
        }

        public async Task<WorkOrderAttachmentDetailResponseDTO> GetWorkOrderAttachment(string workOrderId, string workOrderAttachmentId)
        {
            WorkOrderAttachmentDetailRequestDTO requestDTO = new WorkOrderAttachmentDetailRequestDTO
            {
                WorkOrderID = workOrderId,
                WorkOrderAttachmentID = workOrderAttachmentId
            };

            // Both IDs go out as given; WorkOrderService encrypts the work order ID, but not the
            // attachment ID, before calling this.
            return await Post<WorkOrderAttachmentDetailResponseDTO>(ServiceUrls.GetWorkOrderAttachmentUrl, requestDTO, true);
        }

        public async Task<CheckPortfolioModuleEnableResponseDTO> CheckPortfolioModuleEnable()
        {
            // The request is built with no fields set, so its UserVerficationDTO is null when
            // passed to Post.
            return await Post<CheckPortfolioModuleEnableResponseDTO>(ServiceUrls.CheckPortfolioModuleEnabledUrl, new CheckPortfolioModuleEnableRequestDTO(), true);
        }

        public async Task<PortfolioMaintenanceItemCategoryResponseDTO> PortfolioMaintenanceItemCategory()
        {
            return await PostUnencryptedAssociation<PortfolioMaintenanceItemCategoryResponseDTO>(ServiceUrls.GetMaintenanceItemCategoryUrl, new PortfolioMaintenanceItemCategoryRequestDTO(), true);
        }

        public async Task<PortfolioMaintenanceItemByAssocResponseDTO> GetPortfolioMaintenanceItemByAssoc(string categoryId)
        {
            return await PostUnencryptedAssociation<PortfolioMaintenanceItemByAssocResponseDTO>(ServiceUrls.GetMaintenanceItemByAssocUrl, new PortfolioMaintenanceItemByAssocRequestDTO
            {
                CategoryID = categoryId
            }, true);
        }

        public async Task<ResponsibilityOfMaintenanceItemByIDResponseDTO> GetResponsibilityOfMaintenanceItemById(string maintenanceItemId)
        {
            return await Post<ResponsibilityOfMaintenanceItemByIDResponseDTO>(ServiceUrls.GetResponsibilityIdUrl, new ResponsibilityOfMaintenanceItemByIDRequestDTO
            {
                numMaintenanceItemID = maintenanceItemId
            }, true);
        }

        public async Task<WorkOrderResponseDTO> AddWorkOrderNew(WorkOrderNewRequestDTO workOrderRequest)
        {
            // The caller's DTO is posted as is, with no fields copied or added.
            return await Post<WorkOrderResponseDTO>(ServiceUrls.AddWorkOrderNewUrl, workOrderRequest, false);
        }

        public async Task<WorkOrderAttachmentResponseDTO> AddWorkOrderAttachment(Models.WorkOrderAttachmentRequest workOrderRequest)
        {
            // Copies seven fields from the model into the DTO one by one, so a field added to
            // either type is not sent until it is copied here too.
            return await Post<WorkOrderAttachmentResponseDTO>(ServiceUrls.AddWorkOrderAttachmentUrl, new WorkOrderAttachmentRequestDTO
            {
                WorkOrderImageID = workOrderRequest.WorkOrderImageID,
                FileSize = workOrderRequest.FileSize,
                CreatedDate = workOrderRequest.CreatedDate,
                FileName = workOrderRequest.FileName,
                AttachmentToBase64String = workOrderRequest.AttachmentToBase64String,
                WorkOrderID = workOrderRequest.WorkOrderID,
                DocType = workOrderRequest.DocType
            }, false);
        }
    }
}
