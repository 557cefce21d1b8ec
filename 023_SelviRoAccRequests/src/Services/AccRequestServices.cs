/*
 * Application-side layer over the two service clients. Most methods call one client method and map
 * the reply DTO to a model with AutoMapper. Some add a step: running Decrypt on policy text,
 * converting note text with ToHtmlBreaks, filling a missing file extension, or running Encrypt on
 * a request ID before sending. The attachment methods build an upload object from an
 * AttachmentModel and reduce the reply to a bool. Dependencies are injected into read-only fields,
 * and no other state is kept.
 */
using AutoMapper;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.AccRequests.DTOs;
using SelviRo.AccRequests.Models;
using SelviRo.AccRequests.ServiceClients;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelviRo.Core.Utility;

namespace SelviRo.AccRequests.Services
{
    public class AccRequestServices : ServiceBase, IACCRequestServices
    {
        private readonly IACCRequestServiceClient _accRequestServiceClient;
        private readonly IEncryptionService _encryptionService;
        private readonly IMapper _mapperService;
        private readonly IMiscPaymentServiceClient _miscPaymentServiceClient;

        /// <summary>
        /// userDataService is handed to ServiceBase, and the other four dependencies are kept for
        /// the methods below.
        /// </summary>
        public AccRequestServices(
            IACCRequestServiceClient accRequestServiceClient, IMiscPaymentServiceClient miscPaymentServiceClient,
            IEncryptionService encryptionService, IUserDataService userDataService, IMapper mapperService)
            : base(userDataService)
        {
            _accRequestServiceClient = accRequestServiceClient;
            _mapperService = mapperService;
            _encryptionService = encryptionService;
            _miscPaymentServiceClient = miscPaymentServiceClient;
        }



        /// <summary>
        /// Maps only the ACCRequestListDTO rows, so the reply's flags and message lists are not
        /// passed on. The reply must be non-null because its list is read directly.
        /// </summary>
        public async Task<List<ACCRequest>> GetAllACCRequests()
        {
            ACCRequestDetailDTO response = await _accRequestServiceClient.GetAllACCRequests();
            return _mapperService.Map<List<ACCRequest>>(response.ACCRequestListDTO);
        }

        /// <summary>
        /// When the mapped FileExtension is null or empty, it falls back to
        /// CommonUtility.GetFileExtension applied to FileName.
        /// </summary>
        public async Task<AccRequestAttachmentDetailsModel> GetACCRequestAttachment(string accRequestId, string accAttachmentId)
        {
            ACCRequestAttachmentDetailResponseDTO accRequestAttachmentDetail = await _accRequestServiceClient.GetACCRequestAttachment(accRequestId, accAttachmentId);
            AccRequestAttachmentDetailsModel accRequestAttachmentDetailModel = _mapperService.Map<AccRequestAttachmentDetailsModel>(accRequestAttachmentDetail);

            if (string.IsNullOrEmpty(accRequestAttachmentDetailModel.FileExtension))
            {
                accRequestAttachmentDetailModel.FileExtension = CommonUtility.GetFileExtension(accRequestAttachmentDetailModel.FileName);
            }

            return accRequestAttachmentDetailModel;
        }

        public async Task<ACCRequestType> GetACCRequestType()
        {
            ACCRequestTypeDTO response = await _accRequestServiceClient.GetACCRequestType();
            return _mapperService.Map<ACCRequestType>(response);
        }

        public async Task<CustomACCTemplateResponse> GetCustomACCRequestTemplate()
        {
            CustomACCTemplateResponseDTO response = await _accRequestServiceClient.GetCustomACCRequestTemplate();
            return _mapperService.Map<CustomACCTemplateResponse>(response);
        }

        /// <summary>
        /// Runs Decrypt on the two text fields of the reply DTO in place before mapping, so the
        /// model receives the Decrypt output.
        /// </summary>
        public async Task<PolicyAgreementResponseModel> GetPolicyAgreement()
        {
            PolicyAgreementResponseDTO response = await _miscPaymentServiceClient.GetPolicyAgreement();
            response.MiscPaymentsTermsandConditions = _encryptionService.Decrypt(response.MiscPaymentsTermsandConditions);
            response.PrivacyPolicy = _encryptionService.Decrypt(response.PrivacyPolicy);
            return _mapperService.Map<PolicyAgreementResponseModel>(response);
        }

        public async Task<RevoPayResponseModel> GetRevoPayDetail()
        {
            RevoPayResponseDTO response = await _miscPaymentServiceClient.GetRevoPayDetail();
            return _mapperService.Map<RevoPayResponseModel>(response);
        }

        /// <summary>
        /// Maps LstACCStatusDTO only; other reply members are not carried over.
        /// </summary>
        public async Task<List<ACCStatusTypeModel>> GetACCStatusTypes()
        {
            ACCRequestStatusTypeResponseDTO response = await _accRequestServiceClient.GetACCStatusTypes();
            return _mapperService.Map<List<ACCStatusTypeModel>>(response.LstACCStatusDTO);
        }


        /// <summary>
        /// attachment may be null; the two-argument overload below passes null.
        /// </summary>
        public async Task<ACCRequestResponseModel> AddACCRequest(string requestType, string description, ObservableCollection<AttachmentModel> attachment)
        {
            ACCRequestResponseNoteDTO response = await _accRequestServiceClient.AddACCRequest(requestType, description, attachment);
            return _mapperService.Map<ACCRequestResponseModel>(response);
        }

        /// <summary>
        /// Sends the request with no attachments; the caller uploads them afterwards with the
        /// returned request ID.
        /// </summary>
        public Task<ACCRequestResponseModel> AddACCRequest(string requestType, string description)
        {
            return AddACCRequest(requestType, description, null);
        }

        /// <summary>
        /// Passes a null attachment list to the four-argument overload.
        /// </summary>
        public Task<ACCRequestResponseModel> AddACCRequestWithPDF(string requestType, string description, string descriptionForPdf)
        {
            return AddACCRequestWithPDF(requestType, description, descriptionForPdf, null);
        }

        /// <summary>
        /// Calls the temp save endpoint and maps its reply. Attachments for it go through
        /// SaveTempAccRequestAttachment.
        /// </summary>
        public async Task<ACCRequestTempResponseModel> SaveTempACCRequest(string requestType, string description)
        {
            ACCRequestTempResponseDTO response = await _accRequestServiceClient.SaveTempACCRequest(requestType, description);
            return _mapperService.Map<ACCRequestTempResponseModel>(response);
        }

        public async Task<ACCRequestResponseModel> AddACCRequestWithPDF(string requestType, string description, string descriptionForPdf, ObservableCollection<AttachmentModel> attachment)
        {
            ACCRequestResponseNoteDTO response = await _accRequestServiceClient.AddACCRequestPDF(requestType, description, descriptionForPdf, attachment);
            return _mapperService.Map<ACCRequestResponseModel>(response);
        }

        /// <summary>
        /// The ID is sent as given, without Encrypt. After mapping, each note's text is replaced by
        /// its ToHtmlBreaks form, so the returned model holds the converted text.
        /// ListACCRequestNote must be non-null after mapping, or the foreach throws
        /// NullReferenceException.
        /// </summary>
        public async Task<AccRequestsDetailsResponseModel> GetACCRequestByID(string requestId)
        {
            ACCRequestResponseDTO acrRequestResponse = await _accRequestServiceClient.GetACCRequestByID(requestId);
            AccRequestsDetailsResponseModel accRequestDetailResponseModel = _mapperService.Map<AccRequestsDetailsResponseModel>(acrRequestResponse);

            foreach (AccRequestResponseNote accRequestResponseNote in accRequestDetailResponseModel.ListACCRequestNote)
            {
                accRequestResponseNote.Note = accRequestResponseNote.Note.ToHtmlBreaks();
            }

            return accRequestDetailResponseModel;
        }

        /// <summary>
        /// requestId goes through Encrypt before sending, so pass the plain ID here. The reply DTO
        /// is returned without mapping.
        /// </summary>
        public async Task<ACCRequestResponseNoteDTO> AddACCRequestComment(string note, string requestId)
        {
            string encryptedId = _encryptionService.Encrypt(requestId);
            return await _accRequestServiceClient.AddACCRequestComment(note, encryptedId);
        }


        /// <summary>
        /// workOrderId is sent as the request ID without Encrypt, unlike in
        /// AddNewAccRequestAttachment.
        /// </summary>
        public async Task<bool> AddAccRequestAttachment(string workOrderId, AttachmentModel attachment)
        {
            AccRequestAttachment request = new AccRequestAttachment
            {
                RequestID = workOrderId,
                FileName = attachment.FileName,
                FileSize = attachment.FileSize,
                AttachmentToBase64String = attachment.AttachmentToBase64String
            };
            ACCRequestResponseAttachmentDTO response = await _accRequestServiceClient.AddAccRequestAttachment(request);
            // The assignment both stores the result in response.Save and returns it. The result is
            // true whenever ImageLinkID is non-null, even if it is an empty string.
            return response.Save = response.ImageLinkID != null;
        }

        /// <summary>
        /// needEncryptAccRequestId defaults to true. Pass false when accRequestId has already gone
        /// through Encrypt, since the value is then sent as is.
        /// </summary>
        public async Task<bool> AddNewAccRequestAttachment(string accRequestId, AttachmentModel attachment, bool needEncryptAccRequestId = true)
        {
            string encryptedId = needEncryptAccRequestId ? _encryptionService.Encrypt(accRequestId) : accRequestId;

            AccRequestAttachment request = new AccRequestAttachment
            {
                RequestID = encryptedId,
                FileName = attachment.FileName,
                FileSize = attachment.FileSize,
                AttachmentToBase64String = attachment.AttachmentToBase64String
            };
            ACCRequestResponseAttachmentDTO response = await _accRequestServiceClient.AddAccRequestAttachment(request);
            // Same success test as above: a non-null ImageLinkID.
            return response.Save = response.ImageLinkID != null;
        }

        /// <summary>
        /// Uploads one attachment against a temp request ID; for example, "42" becomes
        /// TempACCRequestID 42.
        /// </summary>
        public async Task<bool> SaveTempAccRequestAttachment(string accRequestId, AttachmentModel attachment, bool needEncryptAccRequestId = true)
        {
            // TempACCRequestID is an int, so accRequestId must parse as an integer. If it
            // does not, int.Parse throws FormatException before any call is made.
            TempACCRequestAttachmentDTO request = new TempACCRequestAttachmentDTO
            {
                TempACCRequestID = int.Parse(accRequestId),
                FileName = attachment.FileName,
                FileSize = attachment.FileSize,
                AttachmentToBase64String = attachment.AttachmentToBase64String
            };
            // The fields are read back from the DTO just built and passed to the client, which
            // wraps them in a new TempACCRequestAttachmentDTO.
            TempACCRequestAttachmentResponseDTO response = await _accRequestServiceClient.SaveTempAccRequestAttachment(request.TempACCRequestID, request.FileName, request.FileSize, request.AttachmentToBase64String);
            // Success here is the reply's IsSaved flag, not the ImageLinkID test the other two
            // attachment methods use.
            return response.IsSaved;
        }

    }
}
