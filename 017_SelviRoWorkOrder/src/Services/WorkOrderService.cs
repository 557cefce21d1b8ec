/*
 * Sits between callers that work with models and WorkOrderServiceClient. It encrypts work order
 * IDs before they are sent, decrypts selected fields that come back, and maps response DTOs to
 * models with AutoMapper. Some methods reduce a response to a single flag such as Saved or
 * IsPortfolioModuleEnable and drop its validation and exception messages. The three injected
 * dependencies are read-only and no per-call state is kept, so the methods do not depend on one
 * another's order.
 */
using AutoMapper;
using SelviRo.Core.Services;
using SelviRo.WorkOrder.Models;
using SelviRo.WorkOrder.ServiceClients;
using SelviRo.WorkOrder.DTOs;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Core.Utility;

namespace SelviRo.WorkOrder.Services
{
    public class WorkOrderService : ServiceBase, IWorkOrderService
    {
        private readonly IEncryptionService _encryptionService;
        private readonly IMapper _mapperService;
        private readonly IWorkOrderServiceClient _workOrderServiceClient;

        /// <summary>
        /// userDataService goes only to ServiceBase and is not kept in a field of this class.
        /// </summary>
        public WorkOrderService(IWorkOrderServiceClient workOrderServiceClient, IUserDataService userDataService, IEncryptionService encryptionService, IMapper mapperService) : base(userDataService)
        {
            _workOrderServiceClient = workOrderServiceClient;
            _encryptionService = encryptionService;
            _mapperService = mapperService;
        }

        public async Task<List<Models.WorkOrder>> GetWorkOrders()
        {
            WorkOrderListResponseDTO response = await _workOrderServiceClient.GetAllWorkOrder();

            return _mapperService.Map<List<Models.WorkOrder>>(response.WorkOrderDtoList);
        }

        public async Task<bool> CheckPortfolioModuleEnable()
        {
            CheckPortfolioModuleEnableResponseDTO response = await _workOrderServiceClient.CheckPortfolioModuleEnable();

            return response.IsPortfolioModuleEnable;
        }

        public async Task<IEnumerable<WorkOrderStatus>> GetWorkOrderStatusList()
        {
            WOStatusReponseDTO response = await _workOrderServiceClient.GetWorkOrderStatusList();



            // Each status DTO is mapped on its own and the results are materialised with ToList; a
            // null ListWOStatusDTO makes Select throw ArgumentNullException.
            return (response.ListWOStatusDTO).Select(dto=>
            {
                return _mapperService.Map<WorkOrderStatus>(dto);
            }).ToList();
        }

        public async Task<WorkOrderDetails> GetWorkOrderById(string workOrderId)
        {
            // workOrderId arrives encrypted. It is decrypted to the plain ID and encrypted again,
            // so the client receives Encrypt's output for that plain ID rather than the caller's
            // string.
            string id = _encryptionService.Encrypt(_encryptionService.Decrypt(workOrderId));

            WorkOrderDetailResponseDTO response = await _workOrderServiceClient.GetWorkOrderById(id);

            // These three fields are decrypted in place on the DTO before mapping, so the model
            // gets plain WorkOrderID, Phone and EmailAddress; other fields map as received.
            response.WorkOrderID = _encryptionService.Decrypt(response.WorkOrderID);
            response.Phone = _encryptionService.Decrypt(response.Phone);
            response.EmailAddress = _encryptionService.Decrypt(response.EmailAddress);

            return _mapperService.Map<WorkOrderDetails>(response);
        }

        public async Task<bool> AddWorkOrderComment(string note, string workOrderId)
        {
            // Uses the static EncryptionService.EncryptData rather than the injected
            // _encryptionService used elsewhere, and takes workOrderId in plain form.
            string id = EncryptionService.EncryptData(workOrderId);

            WorkOrderResponseNoteDTO response = await _workOrderServiceClient.AddWorkOrderComment(id, note);

            return response.Saved;
        }

        public async Task<WorkOrderAttachmentDetails> GetWorkOrderAttachment(string workOrderId, string workOrderAttachmentId)
        {
            // Only the work order ID is encrypted; workOrderAttachmentId reaches the client
            // unchanged.
            string id = _encryptionService.Encrypt(workOrderId);
            WorkOrderAttachmentDetailResponseDTO response = await _workOrderServiceClient.GetWorkOrderAttachment(id, workOrderAttachmentId);

            WorkOrderAttachmentDetails result= _mapperService.Map<WorkOrderAttachmentDetails>(response);
            // When the mapped FileExtension is null or empty it is derived from FileName, so a
            // response without an extension can still yield one from the name.
            if (string.IsNullOrEmpty(result.FileExtension))
            {
                result.FileExtension = CommonUtility.GetFileExtension(result.FileName);
            }

            return result;
        }

        public async Task<bool> AddWorkOrderAttachment(string workOrderId, Core.Models.AttachmentModel attachment, bool needEncryptWorkOrderId = true)
        {
            // Pass false for needEncryptWorkOrderId when workOrderId is already in the form to
            // send; with the default of true it is encrypted here.
            string id = needEncryptWorkOrderId ? _encryptionService.Encrypt(workOrderId) : workOrderId;

            // CreatedDate, DocType and WorkOrderImageID are not set, so the client copies their
            // defaults into the DTO it posts.
            var request = new WorkOrderAttachmentRequest
            {
                WorkOrderID = id,
                FileName = attachment.FileName,
                FileSize = attachment.FileSize,
                AttachmentToBase64String = attachment.AttachmentToBase64String
            };

            WorkOrderAttachmentResponseDTO response = await _workOrderServiceClient.AddWorkOrderAttachment(request);

            return response.Saved;
        }

        public async Task<WorkOrderResponse> AddWorkOrder(string description, string note)
        {
            WorkOrderResponseDTO response = await _workOrderServiceClient.AddWorkOrder(description, note);

            return _mapperService.Map<WorkOrderResponse>(response);
        }

			
        public async Task<WorkOrderCategories> GetPortfolioCategories()
        {
            PortfolioMaintenanceItemCategoryResponseDTO response = await _workOrderServiceClient.PortfolioMaintenanceItemCategory();

            return _mapperService.Map<WorkOrderCategories>(response);
        }

        public async Task<WorkOrderMaintenanceItems> GetPortfolioMaintenanceItemByAssoc(string categoryId)
        {
            // categoryId is sent unencrypted, unlike the work order IDs above.
            PortfolioMaintenanceItemByAssocResponseDTO response = await _workOrderServiceClient.GetPortfolioMaintenanceItemByAssoc(categoryId);

            return _mapperService.Map<WorkOrderMaintenanceItems>(response);
        }

        public async Task<WorkOrderResponse> AddWorkOrderNew(WorkOrderForPortfolio workOrderRequest)
        {
            // Five fields are copied from the portfolio model; a field added to
            // WorkOrderForPortfolio is not sent until it is copied here.
            WorkOrderNewRequestDTO request = new WorkOrderNewRequestDTO
            {
                CategoryName = workOrderRequest.CategoryName,
                Description = workOrderRequest.Description,
                MaintenanceItem = workOrderRequest.MaintenanceItem,
                MaintenanceItemID = workOrderRequest.MaintenanceItemID,
                Note = workOrderRequest.Note
            };

            WorkOrderResponseDTO response = await _workOrderServiceClient.AddWorkOrderNew(request);

            return _mapperService.Map<WorkOrderResponse>(response);
        }

        public async Task<WorkOrderResponsibilityItemResponse> GetResponsibilityOfMaintenanceItemById(string strNumMaintenanceItemId)
        {
            // The maintenance item ID is passed through unchanged, as categoryId is above.
            ResponsibilityOfMaintenanceItemByIDResponseDTO response = await _workOrderServiceClient.GetResponsibilityOfMaintenanceItemById(strNumMaintenanceItemId);

            return _mapperService.Map<WorkOrderResponsibilityItemResponse>(response);
        }
    }
}
