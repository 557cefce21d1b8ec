/*
 * Declares how portfolio board tasks are listed from a request model, how a task's messages and
 * attachments are read, and how a new message is saved.
 */
using SelviRo.BoardOverview.Models;
using SelviRo.Core.Models;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.ActionItems
{
    public interface IPortfolioBoardTaskService
    {
        Task<PortfolioBoardTaskResponseModel> GetPortfolioBoardTasks(PortfolioBoardTaskRequestModel request);
        Task<PortfolioBoardTaskDetailMessageResponseModel> GetPortfolioBoardTaskMessage(string portfolioBoardTaskId);
        /// <summary>
        /// The attachment defaults to null, so a caller may save a message without one.
        /// </summary>
        Task<bool> SaveMessage(InsertPortfolioBoardTaskNewMessagesModel portfolioBoardTaskNewMessage, AttachmentModel attachment = null);
        Task<BoardTaskAttachmentResponseModel> GetPortfolioBoardTaskAttachment(string imageLinkId);
    }
}
