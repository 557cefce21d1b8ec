/*
 * Declares the asynchronous operations for ACC requests: listing and fetching them, adding
 * comments and attachments, loading lookup data such as the request type, custom template, policy
 * agreement, status types and RevoPay detail, and creating requests directly, with a PDF
 * description, or as a temporary save.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.AccRequests.Models;
using SelviRo.Core.Models;
using SelviRo.Core;

namespace SelviRo.AccRequests.Services
{
    public interface IACCRequestServices
    {
        Task<List<ACCRequest>> GetAllACCRequests ();
        Task<AccRequestsDetailsResponseModel> GetACCRequestByID (string requestId);
        /// <summary>
        /// The note text comes first and the request id second, the reverse of the id-first order
        /// the other methods use.
        /// </summary>
        Task<ACCRequestResponseNoteDTO> AddACCRequestComment(string note, string requestId);
        Task<AccRequestAttachmentDetailsModel> GetACCRequestAttachment (string accRequestId, string accAttachmentId);
        Task<bool> AddAccRequestAttachment(string workOrderID, AttachmentModel attachment);
        Task<ACCRequestType> GetACCRequestType();
        Task<CustomACCTemplateResponse> GetCustomACCRequestTemplate();
        Task<PolicyAgreementResponseModel> GetPolicyAgreement();
        Task<RevoPayResponseModel> GetRevoPayDetail();
        Task<List<ACCStatusTypeModel>> GetACCStatusTypes();
        Task<ACCRequestResponseModel> AddACCRequest(string requestType, string description);
        /// <summary>
        /// When a caller omits needEncryptAccRequestId, it defaults to true.
        /// </summary>
        Task<bool> AddNewAccRequestAttachment(string accRequestId, AttachmentModel attachment, bool needEncryptAccRequestId = true);
        Task<ACCRequestTempResponseModel> SaveTempACCRequest(string requestType, string description);
        /// <summary>
        /// For an attachment on a request saved by SaveTempACCRequest. Its id is sent as the plain
        /// integer, never encrypted, whatever needEncryptAccRequestId says.
        /// </summary>
        Task<bool> SaveTempAccRequestAttachment(string accRequestId, AttachmentModel attachment, bool needEncryptAccRequestId = true);
        /// <summary>
        /// Takes descriptionForPdf separately from description, so the text for the PDF can differ
        /// from the request's own description.
        /// </summary>
        Task<ACCRequestResponseModel> AddACCRequestWithPDF(string requestType, string description, string descriptionForPdf);
    }
}
