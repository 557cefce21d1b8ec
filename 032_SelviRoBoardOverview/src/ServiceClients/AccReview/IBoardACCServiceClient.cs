/*
 * Declares the asynchronous calls for the board's ACC review. The list call is bounded by two
 * dates and a search option. Every other call is keyed by a correspondence id string and covers
 * reading the detail, saving a comment, fetching an attachment or recording the committee's
 * decision.
 */
using SelviRo.BoardOverview.DTOs;
using System;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.AccReview
{
    /// <summary>
    /// Contract for the board's ACC review calls.
    /// </summary>
    public interface IBoardACCServiceClient
    {
        Task<BoardACCResponseDTO> GetBoardACCList(DateTime fromDate, DateTime toDate, int searchOption);
        Task<BoardACCDetailResponseDTO> GetBoardACCDetailByID(string correspondenceId);
        /// <summary>
        /// Saving a comment and saving a committee decision both return BoardACCNoteResponseDTO.
        /// </summary>
        Task<BoardACCNoteResponseDTO> SaveBoardACCComment(string correspondenceId, string accNote);
        Task<BoardACCAttachmentResponseDTO> GetBoardACCAttachment(string correspondenceId, string boardACCAttachmentID);
        Task<BoardACCNoteResponseDTO> SaveCommitteeDecision(string correspondenceId, string statusId, string responseId, string responseDetail);
    }
}
