/*
 * Two thin HTTP clients over ServiceClientBase, one for request operations and one for
 * miscellaneous payments. Each method wraps its arguments in a request DTO, takes its path from
 * ServiceUrls, awaits Post<T> and returns the typed reply unchanged. Methods with no arguments use
 * the Post overload without a body. The classes have no fields, so each call stands alone. IDs
 * from one reply must be passed in by the caller for later note or attachment calls.
 */
using SelviRo.Core.Models;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using SelviRo.AccRequests.DTOs;
using SelviRo.AccRequests.Models;
using SelviRo.AccRequests.ServiceClients;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace SelviRo.AccRequests.ServiceClients
{
    public class AccRequestServiceClient : ServiceClientBase, IACCRequestServiceClient
    {
        #region Get ACCRequest list detail

        /// <summary>
        /// No body is sent; the reply holds the rows together with flags and message lists.
        /// </summary>
        public async Task<ACCRequestDetailDTO> GetAllACCRequests()
        {
            return await Post<ACCRequestDetailDTO>(ServiceUrls.GetAllAccRequestsURL, true);
        }
        #endregion

        #region Get ACCRequest details by ID

        /// <summary>
        /// The ID is sent exactly as given, so any Encrypt step is up to the caller.
        /// ACCRequestDTO's constructor also fills UserVerficationDTO.
        /// </summary>
        public async Task<ACCRequestResponseDTO> GetACCRequestByID(string requestId)
        {
            ACCRequestDTO request = new ACCRequestDTO
            {
                RequestID = requestId
            };
            return await Post<ACCRequestResponseDTO>(ServiceUrls.GetAccRequestByIdURL, request, true);
        }

        #endregion

        #region AddACCRequest

        /// <summary>
        /// UserID is not set here and goes as 0. attachment may be null, as when AccRequestServices
        /// calls its two-argument overload.
        /// </summary>
        public async Task<ACCRequestResponseNoteDTO> AddACCRequest(string requestType, string description, ObservableCollection<AttachmentModel> attachment)
        {
            ACCRequestAddDTO request = new ACCRequestAddDTO
            {
                RequestType = requestType,
                Description = description,
                AttachmentModel = attachment
            };
            return await Post<ACCRequestResponseNoteDTO>(ServiceUrls.AddAccRequestURL, request, true);
        }

        #endregion

        #region AddACCRequestNote


        /// <summary>
        /// AccRequestServices.AddACCRequestComment passes an ID that has already gone through
        /// Encrypt.
        /// </summary>
        public async Task<ACCRequestResponseNoteDTO> AddACCRequestComment(string note, string requestId)
        {
            ACCRequestNoteDTO request = new ACCRequestNoteDTO
            {
                Note = note,
                RequestID = requestId
            };
            return await Post<ACCRequestResponseNoteDTO>(ServiceUrls.AddNoteToAccRequestURL, request, true);
        }

        #endregion

        #region Add ACC Request Attachment

        /// <summary>
        /// Copies every field of the AccRequestAttachment into the wire DTO, including Id and
        /// DocType. The callers in AccRequestServices set neither of these, so both go out as the
        /// model's unset values.
        /// </summary>
        public async Task<ACCRequestResponseAttachmentDTO> AddAccRequestAttachment(AccRequestAttachment request)
        {
            ACCRequestAttachmentDTO body = new ACCRequestAttachmentDTO
            {
                Id = request.Id,
                RequestID = request.RequestID,
                FileName = request.FileName,
                DocType = request.DocType,
                FileSize = request.FileSize,
                AttachmentToBase64String = request.AttachmentToBase64String,
            };
            return await Post<ACCRequestResponseAttachmentDTO>(ServiceUrls.AddAccRequestAttachmentUrl, body, true);
        }

        #endregion

        #region GetACCRequestAttachment

        /// <summary>
        /// Unlike the other request DTOs in this project, this one does not create
        /// UserVerficationDTO, so that member is sent unset.
        /// </summary>
        public async Task<ACCRequestAttachmentDetailResponseDTO> GetACCRequestAttachment(string requestId, string attachmentId)
        {
            ACCRequestAttachmentDetailRequestDTO request = new ACCRequestAttachmentDetailRequestDTO
            {
                ACCRequestID = requestId,
                ACCAttachmentID = attachmentId
            };
            return await Post<ACCRequestAttachmentDetailResponseDTO>(ServiceUrls.GetAccRequestAttachmentURL, request, true);
        }

        #endregion

        #region GetACCStatusTypes

        /// <summary>
        /// Like the two lookups below, this sends no body and differs only in path and reply type.
        /// </summary>
        public async Task<ACCRequestStatusTypeResponseDTO> GetACCStatusTypes()
        {
            return await Post<ACCRequestStatusTypeResponseDTO>(ServiceUrls.GetAccRequestStatusTypesURL, true);
        }
        #endregion

        #region GetAccType

        public async Task<ACCRequestTypeDTO> GetACCRequestType()
        {
            return await Post<ACCRequestTypeDTO>(ServiceUrls.GetAccType, true);
        }
        #endregion

        #region GetCustomAccRequest

        public async Task<CustomACCTemplateResponseDTO> GetCustomACCRequestTemplate()
        {
            return await Post<CustomACCTemplateResponseDTO>(ServiceUrls.GetCustomAccRequest, true);
        }

        #endregion
        #region Save temp ACC Request

        /// <summary>
        /// Reuses ACCRequestAddDTO with AttachmentModel left null. Attachments for a temp request
        /// go separately through SaveTempAccRequestAttachment, which takes an integer ID.
        /// </summary>
        public async Task<ACCRequestTempResponseDTO> SaveTempACCRequest(string requestType, string description)
        {
            ACCRequestAddDTO request = new ACCRequestAddDTO
            {
                RequestType = requestType,
                Description = description
            };
            return await Post<ACCRequestTempResponseDTO>(ServiceUrls.SaveTempAccRequest, request, true);
        }

        #endregion

        #region Save Temp Acc Request Attachment

        /// <summary>
        /// fileSize is nullable, so a missing size is sent as null rather than 0.
        /// </summary>
        public async Task<TempACCRequestAttachmentResponseDTO> SaveTempAccRequestAttachment(int requestId, string fileName, int? fileSize, string attachmentToBase64String)
        {
            TempACCRequestAttachmentDTO request = new TempACCRequestAttachmentDTO
            {
                TempACCRequestID = requestId,
                FileName = fileName,
                FileSize = fileSize,
                AttachmentToBase64String = attachmentToBase64String
            };
            return await Post<TempACCRequestAttachmentResponseDTO>(ServiceUrls.SaveTempAccRequestAttachmentURL, request, true);
        }

        #endregion

        #region Add AddACCRequestPDF

        /// <summary>
        /// pdf goes into DescriptionHTMLForPDF, while description is sent alongside it unchanged.
        /// </summary>
        public async Task<ACCRequestResponseNoteDTO> AddACCRequestPDF(string requestType, string description, string pdf, ObservableCollection<AttachmentModel> attachment)
        {
            ACCRequestPDFAddDTO request = new ACCRequestPDFAddDTO
            {
                RequestType = requestType,
                Description = description,
                DescriptionHTMLForPDF = pdf,
                AttachmentModel = attachment
            };
            return await Post<ACCRequestResponseNoteDTO>(ServiceUrls.AddAccRequestPdfUrl, request, true);
        }

        #endregion
    }

    /// <summary>
    /// Same pattern for the payment service, using the MiscPaymentService paths in ServiceUrls.
    /// </summary>
    public class MiscPaymentServiceClient : ServiceClientBase, IMiscPaymentServiceClient
    {
        /// <summary>
        /// The reply text is returned as received; AccRequestServices.GetPolicyAgreement runs
        /// Decrypt on two of its fields.
        /// </summary>
        public async Task<PolicyAgreementResponseDTO> GetPolicyAgreement()
        {
            return await Post<PolicyAgreementResponseDTO>(ServiceUrls.GetPolicyAgreementUrl, true);
        }

        public async Task<MiscPaymentResponeDTO> GetAllMiscPayment()
        {
            return await Post<MiscPaymentResponeDTO>(ServiceUrls.GetMiscPaymentListUrl, true);
        }

        public async Task<RevoPayResponseDTO> GetRevoPayDetail()
        {
            return await Post<RevoPayResponseDTO>(ServiceUrls.GetRevoPayDetailUrl, true);
        }

        /// <summary>
        /// The whole list goes in one MiscPaymentSaveRequestDTO, so all confirmations are sent in a
        /// single call.
        /// </summary>
        public async Task<MiscPaymentSaveResponseDTO> SaveMiscPayment(System.Collections.Generic.List<ConfirmMiscPayment> listConfirmMiscPayments)
        {
            MiscPaymentSaveRequestDTO request = new MiscPaymentSaveRequestDTO
            {
                ListConfirmMiscPayment = listConfirmMiscPayments
            };
            return await Post<MiscPaymentSaveResponseDTO>(ServiceUrls.SaveMiscPaymentUrl, request, true);
        }
    }
}
