/*
 * Async contract for request operations. It lists and fetches requests, adds requests, comments
 * and attachments, and reads statuses, type settings and the custom template. It also supports a
 * two-step path: SaveTempACCRequest creates a temporary request, then SaveTempAccRequestAttachment
 * attaches files to it by ID. Each call returns a response DTO that carries its own validation and
 * exception messages.
 */
using SelviRo.AccRequests.DTOs;
using SelviRo.AccRequests.Models;
using SelviRo.Core.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace SelviRo.AccRequests.ServiceClients
{
    public interface IACCRequestServiceClient
    {
        Task<ACCRequestDetailDTO> GetAllACCRequests();
        /// <summary>
        /// The request ID is passed as a string, which matches ACCRequestResponseDTO.RequestID.
        /// </summary>
        Task<ACCRequestResponseDTO> GetACCRequestByID(string requestId);
        Task<ACCRequestResponseNoteDTO> AddACCRequest(string requestType, string description, ObservableCollection<AttachmentModel> attachment);
        Task<ACCRequestResponseNoteDTO> AddACCRequestComment(string note, string requestId);


        Task<ACCRequestResponseAttachmentDTO> AddAccRequestAttachment(AccRequestAttachment request);
        Task<ACCRequestAttachmentDetailResponseDTO> GetACCRequestAttachment(string requestId, string attachmentId);
        Task<ACCRequestStatusTypeResponseDTO> GetACCStatusTypes();
        Task<ACCRequestTypeDTO> GetACCRequestType();
        Task<CustomACCTemplateResponseDTO> GetCustomACCRequestTemplate();
        Task<ACCRequestTempResponseDTO> SaveTempACCRequest(string requestType, string description);
        /// <summary>
        /// These parameters mirror the fields of TempACCRequestAttachmentDTO, with requestId taking
        /// the place of TempACCRequestID.
        /// </summary>
        Task<TempACCRequestAttachmentResponseDTO> SaveTempAccRequestAttachment(int requestId, string fileName, int? fileSize, string attachmentToBase64String);
        /// <summary>
        /// Same as AddACCRequest, plus a pdf string passed along with the attachments.
        /// </summary>
        Task<ACCRequestResponseNoteDTO> AddACCRequestPDF(string requestType, string description,string pdf, ObservableCollection<AttachmentModel> attachment);
    }
}
