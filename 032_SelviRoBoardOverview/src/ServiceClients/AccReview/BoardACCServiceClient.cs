/*
 * Wraps the board ACC review endpoints as async calls. Each method copies its arguments into a
 * request DTO, posts it to a fixed ServiceUrls address through the inherited Post helper, and
 * returns the deserialised response unchanged. The methods share no state and can be called in any
 * order. Nothing here validates or transforms the inputs, so empty or null identifiers go to the
 * server as they are.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using System;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.AccReview
{
    public class BoardACCServiceClient : ServiceClientBase, IBoardACCServiceClient
    {
        private readonly IUserDataService _userDataService;
        public BoardACCServiceClient(IUserDataService userDataService)
        {
            _userDataService = userDataService;
        }
        /// <summary>
        /// Builds a date-range search; SearchOption is passed through as a raw integer with no
        /// range check, and the dates are not compared with each other.
        /// </summary>
        public async Task<BoardACCResponseDTO> GetBoardACCList(DateTime fromDate, DateTime toDate,int searchOption)
        {
            var requestDTO = new BoardACCRequestDTO 
            {
                FromDate = fromDate,
                ToDate = toDate,
                SearchOption = searchOption
            };
            var result = await Post<BoardACCResponseDTO>(ServiceUrls.GetBoardAccReviewList, requestDTO, true);
            return result;
        }

        /// <summary>
        /// Fetches one correspondence's detail record by its identifier.
        /// </summary>
        public async Task<BoardACCDetailResponseDTO> GetBoardACCDetailByID(string correspondenceId)
        {
            var requestDTO = new BoardACCDetailRequestDTO { CorrespondenceID = correspondenceId };
            var result = await Post<BoardACCDetailResponseDTO>(ServiceUrls.GetBoardAccDetailsById, requestDTO, true);
            return result;
        }
        /// <summary>
        /// Saves a note against a correspondence; the response type is shared with
        /// SaveCommitteeDecision.
        /// </summary>
        public async Task<BoardACCNoteResponseDTO> SaveBoardACCComment(string correspondenceId, string accNote)
        {
            var requestDTO = new BoardACCNoteRequestDTO { CorrespondenceID = correspondenceId , 
                ACCNote = accNote};
            var result = await Post<BoardACCNoteResponseDTO>(ServiceUrls.SaveBoardAccComment, requestDTO, true);
            return result;
        }
        public async Task<BoardACCAttachmentResponseDTO> GetBoardACCAttachment(string correspondenceId, string boardACCAttachmentID)
        {
            var requestDTO = new BoardACCAttachmentRequestDTO { CorrespondenceID = correspondenceId,
                                                                BoardACCAttachmentID = boardACCAttachmentID };

            var result = await Post<BoardACCAttachmentResponseDTO>(ServiceUrls.GetBoardAccAttachment, requestDTO, true);

            return result;
        }
        /// <summary>
        /// Records a committee decision. Status, response and free-text detail travel as strings in
        /// one request, and the reply uses the same note response type as SaveBoardACCComment.
        /// </summary>
        public async Task<BoardACCNoteResponseDTO> SaveCommitteeDecision(string correspondenceId, string statusId, string responseId, string responseDetail)
        {
            var requestDTO = new BoardCommitteeDecisionRequestDTO
            {
                CorrespondenceID = correspondenceId,
                StatusID = statusId,
                ResponseID = responseId,
                ResponseDetail = responseDetail
            };

            var result = await Post<BoardACCNoteResponseDTO>(ServiceUrls.SaveBoardAccCommitteeDecision, requestDTO, true);
            return result;
        }
    }
}
