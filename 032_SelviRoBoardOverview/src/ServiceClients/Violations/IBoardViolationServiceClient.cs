/*
 * Declares an asynchronous contract for reading board violations: a list chosen by an int search
 * option, one violation's detail, and one of its attachments.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Violations.DTOs;
using System.Net.Http;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.Violations
{
    public interface IBoardViolationServiceClient
    {
        Task<BoardViolationResponseDTO> GetBoardViolationList(int searchOption);
        Task<ViolationDetailResponseDTO> GetBoardViolationDetailByID(string violationId);
        Task<ViolationAttachmentDetailResponseDTO> GetBoardViolationAttachment(string violationId, string violationAttachmentId);
    }
}
