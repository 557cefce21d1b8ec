/*
 * Fetches board violation lists, details and attachments from the violation service client and
 * maps them to shared violation models, adjusting note text and file extensions on the mapped
 * results.
 */
using AutoMapper;
using SelviRo.BoardOverview.ServiceClients.Violations;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Violations.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using boardModels = SelviRo.BoardOverview.Models;

namespace SelviRo.BoardOverview.Services.Violations
{
    public class BoardViolationService : ServiceBase, IBoardViolationService

    {
        private readonly IBoardViolationServiceClient _boardviolationserviceclient;
        private readonly IEncryptionService _encryptionService;
        private readonly IMapper _mapperService;
        
        public BoardViolationService(IBoardViolationServiceClient boardviolationserviceclient, IEncryptionService encryptservice,
                                IUserDataService userDataService, IMapper mapperService) : base(userDataService)
        {
            _boardviolationserviceclient = boardviolationserviceclient;
            _encryptionService = encryptservice;
            _mapperService = mapperService;
        }

        public async Task<List<boardModels.BoardViolationListModel>> GetBoardViolationList(int searchOption)
        {
            var violationResponse = await _boardviolationserviceclient.GetBoardViolationList(searchOption);
            // The list is returned exactly as mapped, with no decryption or reordering.
            return _mapperService.Map<List<boardModels.BoardViolationListModel>>(violationResponse.ListBoardViolationListDTO);
        }      


        public async Task<ViolationDetailResponseModel> GetBoardViolationDetailByID(string violationID)
        {
            var response = await _boardviolationserviceclient.GetBoardViolationDetailByID(violationID);
            var detail = _mapperService.Map<ViolationDetailResponseModel>(response);
            // Each mapped note's text is rewritten with ToHtmlBreaks before the detail is
            // returned; an empty note list leaves the detail as mapped.
            foreach (var note in detail.ListViolationsNoteResponse)
            {
                note.Note = note.Note.ToHtmlBreaks();
            }
            return detail;
        }

        public async Task<ViolationsAttachmentDetails> GetBoardViolationAttachment(string violationID, string violationAttachmentID)
        {
            var dto = await _boardviolationserviceclient.GetBoardViolationAttachment(violationID, violationAttachmentID);
            var model = _mapperService.Map<ViolationsAttachmentDetails>(dto);
            // When the mapped attachment has no extension, one is derived from its file name with
            // CommonUtility.GetFileExtension.
            if (string.IsNullOrEmpty(model.FileExtension))
            {
                model.FileExtension = CommonUtility.GetFileExtension(model.FileName);
            }
            return model;
        }
    }
}
