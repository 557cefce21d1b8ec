/*
 * Application-facing violations service: each method calls the matching IViolationsServiceClient
 * method and uses AutoMapper to turn the response DTO into the model the app uses. Some calls add
 * a step. Note text is passed through ToHtmlBreaks after mapping, and a missing file extension is
 * derived from the file name. The violation id is encrypted before a comment is sent, and an
 * upload reports success as a bool instead of a mapped model.
 */
using AutoMapper;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Violations.DTOs;
using SelviRo.Violations.Models;
using SelviRo.Violations.ServiceClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Violations.Services
{
    public class ViolationService : ServiceBase, IViolationsService
    {
        private readonly IEncryptionService _encryptionService;
		private readonly IMapper _mapperService;
        private readonly IViolationsServiceClient _violationsServiceClient;

        public ViolationService(IViolationsServiceClient violationsServiceClient,
                                IEncryptionService encryptService,
                                IUserDataService userDataService,
								IMapper mapperService) : base(userDataService)
        {
            _violationsServiceClient = violationsServiceClient;
            _encryptionService = encryptService;
			_mapperService = mapperService;
        }

        public async Task<List<ViolationListModel>> GetAllViolationsList()
        {
            var apiResponse = await _violationsServiceClient.GetAllViolations();
            // Maps only the row list; the response's validation and exception messages are not
            // passed on.
            return _mapperService.Map<List<ViolationListModel>>(apiResponse.ListViolationsListDTO);
        }

        public async Task<ViolationDetailResponseModel> GetViolationDetailByID(string violationId)
        {
            var apiResponse = await _violationsServiceClient.GetViolationDetailById(violationId);
            var apiMapResult = _mapperService.Map<ViolationDetailResponseModel>(apiResponse);
            // Assumes the mapped note list is non-null; each note's text is replaced in place with
            // its ToHtmlBreaks form before the model is returned.
            foreach (var note in apiMapResult.ListViolationsNoteResponse)
            {
                note.Note = note.Note.ToHtmlBreaks();
            }
            return apiMapResult;
        }

        public async Task<ViolationsNoteResponseModel> AddViolationComment(string violationId, string note)
        {
            // Only this call encrypts the id before sending; the other methods pass the violation
            // id unchanged.
            var encryptedViolationId = _encryptionService.Encrypt(violationId);
            var apiResponse = await _violationsServiceClient.AddViolationComment(encryptedViolationId, note);
            return _mapperService.Map<ViolationsNoteResponseModel>(apiResponse);
        }

        public async Task<ViolationsAttachmentDetails> GetViolationAttachment(string violationId, string violationAttachmentId)
        {
            var apiResponse = await _violationsServiceClient.GetViolationAttachment(violationId, violationAttachmentId);
            var apiMapResult = _mapperService.Map<ViolationsAttachmentDetails>(apiResponse);

            // Keeps an extension the service supplied, and derives one from FileName only when it
            // is null or empty.
            if (string.IsNullOrEmpty(apiMapResult.FileExtension))
            {
                apiMapResult.FileExtension = CommonUtility.GetFileExtension(apiMapResult.FileName);
            }

            return apiMapResult;
        }

        public async Task<bool> AddViolationAttachment(string violationId, AttachmentModel attachment, bool needEncryptWorkOrderId = true)
        {
            var apiRequest = new ViolationAttachmentRequestDTO
            {
                ViolationID = violationId,
                FileName = attachment.FileName,
                FileSize = attachment.FileSize,
                AttachmentToBase64String = attachment.AttachmentToBase64String
            };

            var apiResponse = await _violationsServiceClient.AddViolationAttachment(apiRequest);
            // Success means IsIt.NullOrEmpty holds for both the exception and the validation
            // messages; the flag is also written onto the response before it is returned.
            apiResponse.Saved = IsIt.NullOrEmpty(apiResponse.ExceptionMessages) && IsIt.NullOrEmpty(apiResponse.ValidationMessages);

            return apiResponse.Saved;
        }


    }
}
