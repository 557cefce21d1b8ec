/*
 * Contract for the work-order back end: listing orders and statuses, loading one order's details
 * and an attachment, adding comments, attachments and new orders, and fetching portfolio
 * categories, maintenance items by category and an item's responsibility.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.WorkOrder.Models;
using WorkOrderModel = SelviRo.WorkOrder.Models.WorkOrder;

namespace SelviRo.WorkOrder.Services
{
    public interface IWorkOrderService : IResponseService
    {
        Task<List<WorkOrderModel>> GetWorkOrders();
        Task<bool> CheckPortfolioModuleEnable();
        Task<IEnumerable<WorkOrderStatus>> GetWorkOrderStatusList();
        Task<WorkOrderDetails> GetWorkOrderById(string workOrderId);
        Task<bool> AddWorkOrderComment(string note, string workOrderId);
        Task<WorkOrderAttachmentDetails> GetWorkOrderAttachment(string workOrderId, string workOrderAttachmentId);
        Task<bool> AddWorkOrderAttachment(string workOrderId, AttachmentModel attachment, bool needEncryptWorkOrderId = true);
        /// <summary>
        /// Both creation calls return a WorkOrderResponse: this one takes only description and
        /// note, while AddWorkOrderNew takes the full portfolio request with category and
        /// maintenance item.
        /// </summary>
        Task<WorkOrderResponse> AddWorkOrder(string description, string note);
        Task<WorkOrderCategories> GetPortfolioCategories();
        Task<WorkOrderMaintenanceItems> GetPortfolioMaintenanceItemByAssoc(string categoryId);
        Task<WorkOrderResponse> AddWorkOrderNew(WorkOrderForPortfolio workOrderRequest);
        Task<WorkOrderResponsibilityItemResponse> GetResponsibilityOfMaintenanceItemById(string strNumMaintenanceItemId);
    }
}
