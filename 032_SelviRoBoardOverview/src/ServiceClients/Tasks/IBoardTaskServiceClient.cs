/*
 * Declares an asynchronous contract for board task data: the task list, a property's violations,
 * work orders and collections, a task's messages, ledger and attachments, and saving messages or
 * attachments. Callers await a response DTO from each member.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.WorkOrder.DTOs;
using System.Net.Http;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.Tasks
{
    public interface IBoardTaskServiceClient
    {
        Task<BoardTaskResponseDTO> GetBoardTaskList();
        Task<BoardTaskViolationsResponseDTO> GetBoardTaskViolation(int propertyId);
        Task<WorkOrderListResponseDTO> GetBoardTaskWorkOrder(int propertyId);
        Task<BoardTaskCollectionResponseDTO> GetBoardTaskCollection(int propertyId);
        Task<BoardTaskMessageResponseDTO> GetBoardTaskMessage(int boardTaskID);
        Task<TaskMessageResponseDTO> SaveNewMessage(BoardTaskRequestDTO requestDTO);
        Task<AccountLeaderResponseDTO> GetBoardTaskAccountLedger(int historyId, int propertyId);
        /// <summary>
        /// Both IDs are strings here, unlike the int task ID that GetBoardTaskMessage takes.
        /// </summary>
        Task<BoardTaskAttachmentResponse> GetBoardTaskAttachment(string boardTaskAttachmentID, string boardTaskID);
        Task<BoardTaskAddAttachmentResponseDTO> AddBoardTaskMessageAttachment(BoardTaskAddAttachmentRequestDTO requestDTO);
    }
}
