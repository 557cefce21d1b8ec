/*
 * Connects board work order screens to the board work order service client, mapping between board
 * models and the shared WorkOrder DTOs and models with AutoMapper. Most methods make one client
 * call and map the result. The status list comes instead from the shared IWorkOrderService, and
 * the attachment lookup maps through an intermediate board model before it produces the shared
 * attachment type. Only the comment call encrypts its id here, while the other id-taking methods
 * forward the value they receive unchanged.
 */
using AutoMapper;
using SelviRo.BoardOverview.ServiceClients.WorkOrders;
using SelviRo.BoardOverview.Services.WorkOrder;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.WorkOrder.Services;
using System.Linq;
using System.Threading.Tasks;
using boardModels = SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using woDTOs = SelviRo.WorkOrder.DTOs;
using woModels = SelviRo.WorkOrder.Models;

namespace SelviRo.BoardOverview.Services.WorkOrders
{
    public class BoardWorkOrderService : ServiceBase, IBoardWorkOrderService
    {
        private readonly IEncryptionService _encryptionService;
        private readonly IMapper _mapperService;
        private readonly IBoardWorkOrderServiceClient _serviceClient;
        private readonly IWorkOrderService _workOrderService;

        public BoardWorkOrderService(IBoardWorkOrderServiceClient boardWorkOrderServiceClient, IWorkOrderService workOrderService, IMapper mapperService,
                                     IEncryptionService encryptionService, IUserDataService userDataService) : base(userDataService)
        {
            _serviceClient = boardWorkOrderServiceClient;
            _workOrderService = workOrderService;
            _encryptionService = encryptionService;
            _mapperService = mapperService;
        }


        /// <summary>
        /// Takes a plain work order id and encrypts it before the note is sent; the result is the
        /// server's Saved flag.
        /// </summary>
        public async Task<bool> AddBoardWorkOrderComment(string note, string workOrderId)
        {
            var response = await _serviceClient.AddBoardWorkOrderComment(note, _encryptionService.Encrypt(workOrderId));
            return response.Saved;
        }


        /*board*/
        public async Task<boardModels.BoardWorkOrderResponse> GetBoardWorkOrder(boardModels.BoardWorkOrderRequest request)
        {
            // The board request is mapped to the shared BoardWorkOrderRequestDTO before the call,
            // and the reply is mapped back to the board response model.
            var requestDto = _mapperService.Map<woDTOs.BoardWorkOrderRequestDTO>(request);
            var workOrdersDTOResponse = await _serviceClient.GetBoardWorkOrder(requestDto);
            return _mapperService.Map<boardModels.BoardWorkOrderResponse>(workOrdersDTOResponse);
        }

        public async Task<boardModels.BoardWorkOrderDetailResponse> GetBoardWorkOrderDetail(string workOrderId)
        {
            var dto = await _serviceClient.GetBoardWorkOrderDetail(workOrderId);
            return _mapperService.Map<boardModels.BoardWorkOrderDetailResponse>(dto);
        }

        /// <summary>
        /// The attachment passes from DTO to BoardWorkOrderImageResponse to
        /// WorkOrderAttachmentDetails, so both mappings must carry the file fields; a missing
        /// extension is then derived from the file name.
        /// </summary>
        public async Task<woModels.WorkOrderAttachmentDetails> GetBoardWorkOrderAttachmentById(string encryptedAttachmentId)
        {
            var dto = await _serviceClient.GetBoardWorkOrderAttachmentByID(encryptedAttachmentId);
            var model = _mapperService.Map<boardModels.BoardWorkOrderImageResponse>(dto);

            var responseWO = _mapperService.Map<woModels.WorkOrderAttachmentDetails>(model);            
            if (string.IsNullOrEmpty(responseWO.FileExtension))
            {
                responseWO.FileExtension = CommonUtility.GetFileExtension(responseWO.FileName);
            }
            return responseWO;
        }

        public async Task<boardModels.WOLocationTypeReponse> GetWoLocationTypeList()
        {
            var ret = await _serviceClient.GetWOLocationTypeList();
            return _mapperService.Map<boardModels.WOLocationTypeReponse>(ret);
        }

        public async Task<boardModels.WOTypeReponse> GetWorkOrderTypeList()
        {
            var ret = await _serviceClient.GetWorkOrderTypeList();
            return _mapperService.Map<boardModels.WOTypeReponse>(ret);
        }

        public async Task<boardModels.WOStatusReponse> GetWorkOrderStatusList()
        {
            // Status values come from the shared work order service rather than the board client,
            // and ToList materializes them into the response list.
            var statusResponse = await _workOrderService.GetWorkOrderStatusList();
            var response = new boardModels.WOStatusReponse
            {
                ListWOStatus = statusResponse.ToList()
            };
            return response;
        }
        public async Task<boardModels.WorkOrderAttachmentResponse> AddBoardWorkOrderAttachment(woModels.WorkOrderAttachmentRequest request)
        {
            // Maps the shared attachment request to its DTO, posts it through the board client and
            // maps the reply to the board attachment response.
            var dtoRequest = _mapperService.Map<woDTOs.WorkOrderAttachmentRequestDTO>(request);
            var dtoResponse = await _serviceClient.AddBoardWorkOrderAttachment(dtoRequest);
            return _mapperService.Map<boardModels.WorkOrderAttachmentResponse>(dtoResponse);
        }
    }
}
