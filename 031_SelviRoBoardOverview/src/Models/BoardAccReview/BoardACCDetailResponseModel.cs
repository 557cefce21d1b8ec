/*
 * Bundles what is shown for one review request: status, detail text, address parts, and lists of
 * notes, attachments, correspondence and status choices, with integer flags turned into visibility
 * and enablement booleans.
 */
using System.Collections.Generic;
namespace SelviRo.BoardOverview.Models.BoardAccReview
{
    public class BoardACCDetailResponseModel
    {
        public int Numarcchairman { get; set; }
        public int CorreID { get; set; }
        public int ArcResponseID { get; set; }
        public bool ShowHideResponse
        {
            get
            {
                // Any positive response ID counts as a recorded response; zero or negative means
                // none.
                return ArcResponseID > 0 ? true : false;
            }
        }
        public int NumStatusID { get; set; }
        public string ArcDetail { get; set; }
        public string PropertyAddress { get; set; }
        public List<BoardACCNoteModel> ListBoardAccNoteDTO { get; set; }
        public List<BoardACCAttachmentModel> ListBoardACCAttachmentDTO { get; set; }
        public List<ACCNoteModel> ListACCNoteDTO { get; set; }
        public List<CorrespondenceModel> ListCorrespondenceDTO { get; set; }
        public List<ACCStatusModel> ListACCStatusDTO { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string Unit { get; set; }
        public string AccType { get; set; }
        public string UnitAcctypeDescription
        {
            get
            {
                // Example: Unit "4B", AccType "Fence" gives "Unit: 4B - Fence"; a blank or null
                // Unit gives AccType alone.
                return !string.IsNullOrWhiteSpace(Unit) ? "Unit: " + Unit + " - " + AccType : AccType;
            }
        }
        public int ARCEdit { get; set; }
        public int CMABoardACCReviewNotesShow { get; set; }
        public int IsUserAddComment { get; set; }
        public string ACCReviewCommittee { get; set; }
        public int ISACCBoardDecisionChange { get; set; }
        public bool IsCommitteBtnVisible
        {
            get
            {
                // Any nonzero flag value shows the button, not only 1.
                return ARCEdit != 0;
            }
        }
        public bool IsNoteButtonVisible
        {
            get
            {
                return IsUserAddComment != 0;
            }
        }
        public string CompanyName { get; set; }
        public string CompanyFullName
        {
            get
            {
                // A null CompanyName concatenates as empty, giving " Recommends".
                return CompanyName + " Recommends";
            }
        }
        public bool IsCommitteeDecisionEnable
        {
            get
            {
                // Enabled when the flag is 1, or when it is 0 and no response exists yet; any
                // other flag value, such as 2, disables it.
                return ISACCBoardDecisionChange == 1 || (ISACCBoardDecisionChange == 0 && !ShowHideResponse);
            }
        }
    }
}
