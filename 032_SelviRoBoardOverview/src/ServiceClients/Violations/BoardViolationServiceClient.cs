/*
 * Wraps three board violation requests as typed POST calls through the inherited Post helper: a
 * list filtered by a numeric search option, the detail of one violation, and one attachment of a
 * violation. Each method packs its arguments into a request DTO, posts it to a fixed URL from
 * ServiceUrls and returns the deserialized response unchanged.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Violations.DTOs;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.Violations
{
    public class BoardViolationServiceClient : ServiceClientBase, IBoardViolationServiceClient
    {
        /// <summary>
        /// The search option is passed through as an integer; its meaning is settled by the
        /// receiving service.
        /// </summary>
        public async Task<BoardViolationResponseDTO> GetBoardViolationList(int searchOption)
        {
            return await Post<BoardViolationResponseDTO>(ServiceUrls.GetBoardViolationUrl, new BoardViolationRequestDTO
            {
                SearchOption = searchOption
            }, true);
        }

        public async Task<ViolationDetailResponseDTO> GetBoardViolationDetailByID(string violationId)
        {
            return await Post<ViolationDetailResponseDTO>(ServiceUrls.GetBoardViolationDetailUrl, new ViolationDetailRequestDTO { ViolationID = violationId }, true);
        }

        /// <summary>
        /// Both ids are needed because the attachment is looked up within its violation.
        /// </summary>
        public async Task<ViolationAttachmentDetailResponseDTO> GetBoardViolationAttachment(string violationId, string violationAttachmentId)
        {
            return await Post<ViolationAttachmentDetailResponseDTO>(ServiceUrls.GetBoardViolationAttachmentUrl, new ViolationAttachmentDetailRequestDTO
            {
                ViolationID = violationId,
                ViolationAttachmentID = violationAttachmentId
            }, true);
        }
    }
}
