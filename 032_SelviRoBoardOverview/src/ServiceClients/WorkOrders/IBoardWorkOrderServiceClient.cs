/*
 * Declares an asynchronous contract for board work orders: searching by a request DTO, reading
 * details, attachments and the location-type and type lists, and adding an attachment or comment.
 */
using SelviRo.WorkOrder.DTOs;
using System.Net.Http;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.WorkOrders
{
    public interface IBoardWorkOrderServiceClient
    {
        Task<BoardWorkOrderResponseDTO> GetBoardWorkOrder(BoardWorkOrderRequestDTO requestDTO);
        Task<BoardWorkOrderDetailResponseDTO> GetBoardWorkOrderDetail(string workOrderId);
        Task<BoardWorkOrderImageResponseDTO> GetBoardWorkOrderAttachmentByID(string id);
        Task<WOLocationTypeReponseDTO> GetWOLocationTypeList();
        Task<WOTypeReponseDTO> GetWorkOrderTypeList();
        Task<WorkOrderAttachmentResponseDTO> AddBoardWorkOrderAttachment(WorkOrderAttachmentRequestDTO requestDTO);
        /// <summary>
        /// The note text and work order ID come as plain strings, not a request DTO.
        /// </summary>
        Task<WorkOrderResponseNoteDTO> AddBoardWorkOrderComment(string note, string workOrderId);
    }
}
