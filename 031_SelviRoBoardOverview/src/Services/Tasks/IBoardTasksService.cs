/*
 * Declares the board task operations: listing tasks, reading and saving their messages, and
 * fetching per-property violations, work orders, collections and ledger. Unlike the portfolio task
 * service, these identifiers are ints.
 */
using SelviRo.BoardOverview.Models;
using SelviRo.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.Tasks
{
    public interface IBoardTasksService
    {
        Task<List<BoardTask>> GetBoardTasks();

        Task<List<BoardTaskMessage>> GetBoardTaskMessages(int boardTaskId);

        /// <summary>
        /// The attachment is found from a whole message object rather than an ID and comes back as
        /// raw bytes.
        /// </summary>
        Task<byte[]> GetBoardTaskMessageAttachment(BoardTaskMessage boardTaskMessage);

        Task<bool> SaveMessage(int attentionId, int importanceId, BoardTaskMessage boardTaskMessage, AttachmentModel attachment = null);

        Task<List<BoardTaskViolation>> GetBoardTaskViolations(int propertyId);

        Task<List<BoardTaskWorkOrder>> GetBoardTaskWorkOrders(int propertyId);

        Task<List<BoardTaskCollection>> GetBoardTaskCollections(int propertyId);

        /// <summary>
        /// The ledger needs both a history ID and the property ID.
        /// </summary>
        Task<BoardTaskLedger> GetBoardTaskLedger(int historyId, int propertyId);
    }
}
