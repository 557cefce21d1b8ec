/*
 * Declares the board's violation queries: a list filtered by an int search option, and detail and
 * attachment lookups by string ID.
 */
using SelviRo.BoardOverview.Models.BoardAccReview;
using SelviRo.BoardOverview.Models;
using SelviRo.Violations.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.Violations
{
    public interface IBoardViolationService
    {
        Task<List<BoardViolationListModel>> GetBoardViolationList(int searchOption);
        Task<ViolationDetailResponseModel> GetBoardViolationDetailByID(string violationID);
        /// <summary>
        /// The attachment is looked up by its own ID together with its violation's ID.
        /// </summary>
        Task<ViolationsAttachmentDetails> GetBoardViolationAttachment(string violationID, string violationAttachmentID);
    }
}
