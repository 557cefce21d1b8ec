/*
 * Declares the asynchronous operations for ACC review items. It covers a list bounded by a date
 * range and a search option, and detail and attachment lookups by string correspondence ID. It
 * also covers adding a note and saving a committee decision.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models.BoardAccReview;

namespace SelviRo.BoardOverview.Services.AccReview;

public interface IBoardACCService
{
    Task<List<BoardACCListResponseModel>> GetBoardACCList(DateTime fromDate, DateTime toDate, int searchOption);
    Task<BoardACCDetailResponseModel> GetBoardACCDetailByID(string correspondenceID);
    Task<BoardACCAttachmentResponseModel> GetBoardACCAttachment(string correspondenceID, string boardACCAttachmentID);
    /// <summary>
    /// Both write operations report their outcome only as a bool, with no detail on failure.
    /// </summary>
    Task<bool> AccReviewAddNoteCommand(string note, string CorrespondenceID);
    Task<bool> SaveCommitteeDecision(string correspondenceID, string statusID, string responseID, string responseDetail);
}
