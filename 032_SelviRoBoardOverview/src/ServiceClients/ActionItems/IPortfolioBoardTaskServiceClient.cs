/*
 * Declares the asynchronous calls for board action items. They list items with a
 * PortfolioBoardTaskRequestDTO, load one item's messages by its id, post a new message and fetch
 * one attachment by its image link id.
 */
using SelviRo.BoardOverview.DTOs;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.ActionItems
{
    /// <summary>
    /// Contract for the board's action item (portfolio board task) calls.
    /// </summary>
    public interface IPortfolioBoardTaskServiceClient
    {
        Task<PortfolioBoardTaskResponseDTO> GetPortfolioBoardTasks(PortfolioBoardTaskRequestDTO request);
        Task<PortfolioBoardTaskDetailMessageResponseDTO> GetPortfolioBoardTaskMessage(string taskId);
        Task<InsertPortfolioBoardTaskMessageResponseDTO> SavePortfolioNewMessage(InsertPortfolioBoardTaskMessageRequestDTO request);
        /// <summary>
        /// Returns BoardTaskAttachmentResponse, the same attachment type the board task messages
        /// use.
        /// </summary>
        Task<BoardTaskAttachmentResponse> GetPortfolioBoardTaskAttachment(string imageLinkId);
    }
}
