/*
 * Declares the board's work order operations. They read a filtered list and an order's details and
 * attachments, fetch the lookup lists, and add an attachment or a comment.
 */
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.WorkOrder.Models;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.WorkOrder
{
    public interface IBoardWorkOrderService
    {
        Task<BoardWorkOrderResponse> GetBoardWorkOrder(BoardWorkOrderRequest request);

        Task<BoardWorkOrderDetailResponse> GetBoardWorkOrderDetail(string workOrderId);

        Task<WorkOrderAttachmentDetails> GetBoardWorkOrderAttachmentById(string id);

        /// <summary>
        /// These list methods take no arguments and supply the location, type and status choices.
        /// </summary>
        Task<WOLocationTypeReponse> GetWoLocationTypeList();

        Task<WOTypeReponse> GetWorkOrderTypeList();

        Task<WorkOrderAttachmentResponse> AddBoardWorkOrderAttachment(WorkOrderAttachmentRequest request);

        Task<WOStatusReponse> GetWorkOrderStatusList();

        Task<bool> AddBoardWorkOrderComment(string note, string workOrderId);
    }
}
