/*
 * Sends board work order requests through the inherited Post helper, one fixed ServiceUrls entry
 * per operation, and returns each typed response as received. Some methods build a request DTO
 * from plain arguments (note, detail, attachment), some forward a caller-built DTO (list, new
 * attachment), and the two type lookups post no body at all. Nothing is cached or shared between
 * calls, so the methods can be called in any order.
 */
using SelviRo.Core.ServiceClients;
using SelviRo.WorkOrder.DTOs;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.WorkOrders
{
    public class BoardWorkOrderServiceClient : ServiceClientBase, IBoardWorkOrderServiceClient
    {
        /// <summary>
        /// The note and work order id travel together in one request DTO, so the service links the
        /// note to that work order.
        /// </summary>
        public async Task<WorkOrderResponseNoteDTO> AddBoardWorkOrderComment(string note, string workOrderId)
        {
            return await Post<WorkOrderResponseNoteDTO>(ServiceUrls.AddBoardWorkOrderNotesById, new WorkOrderRequestNoteDTO
            {
                Note = note,
                WorkOrderID = workOrderId,
            }, true);
        }

        /// <summary>
        /// The caller's request DTO is forwarded as is, so any filtering lives in that object.
        /// </summary>
        public async Task<BoardWorkOrderResponseDTO> GetBoardWorkOrder(BoardWorkOrderRequestDTO requestDTO)
        {
            return await Post<BoardWorkOrderResponseDTO>(ServiceUrls.GetBoardWorkOrderListUrl, requestDTO, true);
        }

        public async Task<BoardWorkOrderDetailResponseDTO> GetBoardWorkOrderDetail(string workOrderId)
        {
            return await Post<BoardWorkOrderDetailResponseDTO>(ServiceUrls.GetBoardWorkOrderDetailsByIdUrl, new BoardWorkOrderDetailRequestDTO
            {
                WorkOrderID = workOrderId
            }, true);
        }

        /// <summary>
        /// The id is copied unchanged into the DTO's ID field; this method does not encrypt or
        /// decrypt it.
        /// </summary>
        public async Task<BoardWorkOrderImageResponseDTO> GetBoardWorkOrderAttachmentByID(string encryptedAttachmentId)
        {
            return await Post<BoardWorkOrderImageResponseDTO>(ServiceUrls.GetBoardWorkOrderAttachmentByIdUrl, new BoardWorkOrderImageRequestDTO
            {
                ID = encryptedAttachmentId
            }, true);
        }

        /// <summary>
        /// This overload of Post takes only the URL and the flag, so the location type list is
        /// fetched without any request body.
        /// </summary>
        public async Task<WOLocationTypeReponseDTO> GetWOLocationTypeList()
        {
            return await Post<WOLocationTypeReponseDTO>(ServiceUrls.GetWorkOrderLocationTypeListUrl, true);
        }

        public async Task<WOTypeReponseDTO> GetWorkOrderTypeList()
        {
            return await Post<WOTypeReponseDTO>(ServiceUrls.GetWorkOrderTypeListUrl, true);
        }

        /// <summary>
        /// The caller builds the full attachment request, including the work order it belongs to.
        /// </summary>
        public async Task<WorkOrderAttachmentResponseDTO> AddBoardWorkOrderAttachment(WorkOrderAttachmentRequestDTO requestDTO)
        {
            return await Post<WorkOrderAttachmentResponseDTO>(ServiceUrls.AddBoardWorkOrderAttachmentUrl, requestDTO, true);
        }
    }
}
