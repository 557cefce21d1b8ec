/*
 * Maps each violations operation onto a POST to its relative endpoint in ServiceUrls through the
 * inherited Post helper. Each method builds the matching request DTO from its arguments, or, for
 * uploads, forwards the caller's DTO. It then returns the response deserialized as the method's
 * response type.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using SelviRo.Violations.DTOs;
using SelviRo.Violations.Models;
using System;
using System.Threading.Tasks;

namespace SelviRo.Violations.ServiceClients
{
    public class ViolationsServiceClient : ServiceClientBase, IViolationsServiceClient
    {
        private readonly IUserDataService _userDataService;

        public ViolationsServiceClient(IUserDataService userDataService)
        {
            _userDataService = userDataService;
		}
        public async Task<ViolationsResponseDTO> GetAllViolations()
        {
            // The list call sends no request body, only the endpoint and the same true flag that
            // every call here passes.
            return await Post<ViolationsResponseDTO>(ServiceUrls.GetViolationsUrl, true);
        }
        public async Task<ViolationsNoteResponseDTO> AddViolationComment(string violationId, string note)
        {
            // Only ViolationID and Note are set; UserVerficationDTO stays null on this request.
            var apiRequest = new ViolationsNoteRequestDTO
            {
                ViolationID = violationId,
                Note = note
            };
            // When called from ViolationService.AddViolationComment, the id arrives here already
            // encrypted.
            return await Post<ViolationsNoteResponseDTO>(ServiceUrls.AddViolationNoteUrl, apiRequest, true);
        }
        public async Task<ViolationDetailResponseDTO> GetViolationDetailById(string violationId)
        {
            var apiRequest = new ViolationDetailRequestDTO
            {
                ViolationID = violationId
            };
            return await Post<ViolationDetailResponseDTO>(ServiceUrls.GetViolationDetailUrl, apiRequest, true);
        }
        public async Task<ViolationAttachmentResponseDTO> AddViolationAttachment(ViolationAttachmentRequestDTO violationAttachmentRequest)
        {
            // The DTO is sent as the caller built it, with no fields added here.
            return await Post<ViolationAttachmentResponseDTO>(ServiceUrls.AddViolationAttachmentUrl, violationAttachmentRequest, true);
        }

        public async Task<ViolationAttachmentDetailResponseDTO> GetViolationAttachment(string violationId, string violationAttachmentId)
        {
            var apiRequest = new ViolationAttachmentDetailRequestDTO
            {
                ViolationID = violationId,
                ViolationAttachmentID = violationAttachmentId
            };
            return await Post<ViolationAttachmentDetailResponseDTO>(ServiceUrls.GetViolationAttachmentUrl, apiRequest, true);
        }

    }
}
