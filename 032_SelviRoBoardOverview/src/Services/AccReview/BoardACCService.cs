/*
 * Turns board architectural review (ACC) data from the service client into view models, and sends
 * comments and committee decisions back. Read methods call the client, map the DTO to a model with
 * AutoMapper, and then adjust a few fields for display: note text in the detail gets HTML line
 * breaks, and an attachment without an extension gets one derived from its file name. Write
 * methods return only the Saved flag of the client's response. The encryption service is used only
 * to decrypt the status id before a committee decision is saved.
 */
using AutoMapper;
using SelviRo.AccRequests.ServiceClients;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models.BoardAccReview;
using SelviRo.BoardOverview.ServiceClients.AccReview;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.AccReview
{
    public class BoardACCService : ServiceBase, IBoardACCService
    {
        public readonly IBoardACCServiceClient _boardACCServiceClient;
        private readonly IEncryptionService _encryptionService;
        private readonly IMapper _mapperService;
        public readonly IMiscPaymentServiceClient _miscPaymentServiceClient;

        public BoardACCService(IBoardACCServiceClient boardACCServiceClient,
            IMiscPaymentServiceClient miscPaymentServiceClient,
            IEncryptionService encryptionService,
            IUserDataService userDataService,
            IMapper mapperService) : base(userDataService)
        {
            _boardACCServiceClient = boardACCServiceClient;
            _mapperService = mapperService;
            _encryptionService = encryptionService;
            _miscPaymentServiceClient = miscPaymentServiceClient;
        }

        /// <summary>
        /// Only the ListBoardACCListResponseDTO collection of the response is mapped, so other
        /// fields of the response are not passed on.
        /// </summary>
        public async Task<List<BoardACCListResponseModel>> GetBoardACCList(DateTime fromDate, DateTime toDate, int searchOption)
        {
            try
            {
                var response = await _boardACCServiceClient.GetBoardACCList(fromDate, toDate, searchOption);

                return _mapperService.Map<List<BoardACCListResponseModel>>(response.ListBoardACCListResponseDTO);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public async Task<BoardACCDetailResponseModel> GetBoardACCDetailByID(string correspondenceID)
        {
            try
            {
                var boardACCDetails = await _boardACCServiceClient.GetBoardACCDetailByID(correspondenceID);

                var result = _mapperService.Map<BoardACCDetailResponseModel>(boardACCDetails);

                // Correspondence and ACC note text pass through ToHtmlBreaks after mapping, so the
                // view gets text already prepared for HTML.
                foreach (var correspondence in result.ListCorrespondenceDTO)
                {
                    correspondence.TxtNote = correspondence.TxtNote.ToHtmlBreaks();
                }

                foreach (var accNote in result.ListACCNoteDTO)
                {
                    accNote.TxtNote = accNote.TxtNote.ToHtmlBreaks();
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<BoardACCAttachmentResponseModel> GetBoardACCAttachment(string correspondenceID, string boardACCAttachmentID)
        {
            try
            {
                var boardACCAttachment = await _boardACCServiceClient.GetBoardACCAttachment(correspondenceID, boardACCAttachmentID);

                var result = _mapperService.Map<BoardACCAttachmentResponseModel>(boardACCAttachment);

                // A mapped extension is kept when present; only a null or empty one is replaced by
                // CommonUtility.GetFileExtension applied to FileName.
                if (string.IsNullOrEmpty(result.FileExtension))
                {
                    result.FileExtension = CommonUtility.GetFileExtension(result.FileName);
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> AccReviewAddNoteCommand(string note, string CorrespondenceID)
        {
            // The parameters are taken as (note, CorrespondenceID) but passed to the client as
            // (CorrespondenceID, note); keep this order if either signature changes.
            return (await _boardACCServiceClient.SaveBoardACCComment(CorrespondenceID, note)).Saved;
        }

        public async Task<bool> SaveCommitteeDecision(string correspondenceID, string statusID, string responseID, string responseDetail)
        {
            // Only statusID is decrypted here; correspondenceID, responseID and responseDetail go
            // to the client exactly as received.
            var MiscReconMscDescrlID = _encryptionService.Decrypt(statusID);

            return (await _boardACCServiceClient.SaveCommitteeDecision(correspondenceID, MiscReconMscDescrlID, responseID, responseDetail)).Saved;
        }
    }
}
