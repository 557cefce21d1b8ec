/*
 * Wraps the list of violation records returned in a single response.
 */
using System.Collections.Generic;

namespace SelviRo.BoardOverview.Models
{
    public class BoardViolationResponseModel
    {
        public List<BoardViolationListModel> ListBoardViolationListModel { get; set; }
    }
}
