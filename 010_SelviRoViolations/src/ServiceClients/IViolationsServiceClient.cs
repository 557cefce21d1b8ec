/*
 * Contract for the violations web calls, one method per service endpoint: list, detail, attachment
 * download, adding a comment and uploading an attachment, each returning its response DTO
 * asynchronously.
 */
using SelviRo.Violations.DTOs;
using SelviRo.Violations.Models;
using System.Threading.Tasks;

namespace SelviRo.Violations.ServiceClients
{
    public interface IViolationsServiceClient
    {
        Task<ViolationsResponseDTO> GetAllViolations();
        Task<ViolationsNoteResponseDTO> AddViolationComment(string violationId, string note);
        Task<ViolationDetailResponseDTO> GetViolationDetailById(string violationId);
        Task<ViolationAttachmentResponseDTO> AddViolationAttachment(ViolationAttachmentRequestDTO violationAttachmentRequest);
        Task<ViolationAttachmentDetailResponseDTO> GetViolationAttachment(string violationId, string violationAttachmentId);
    }
}
