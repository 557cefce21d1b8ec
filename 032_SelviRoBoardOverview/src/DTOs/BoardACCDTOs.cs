/*
 * Request and response shapes for the board's ACC review calls. They cover listing requests by
 * date range and search option, loading one request's details, fetching an attachment as Base64,
 * saving a note, and sending a committee decision. The request DTOs carry the correspondence id as
 * a string. The response DTOs derive from ResponseDTO and start their lists empty, so a reply with
 * no items can still be enumerated.
 */
using SelviRo.AccRequests.DTOs;
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.DTOs
{
    public class BoardACCRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// Takes the constants AccReviewViewModel defines: 1 for open requests, 2 for requests
        /// completed in the range.
        /// </summary>
        public int SearchOption { get; set; }
    }

    public class BoardACCResponseDTO : ResponseDTO
    {
        /// <summary>
        /// Starts empty, so a reply with no requests gives an empty list rather than null.
        /// </summary>
        public List<BoardACCListResponseDTO> ListBoardACCListResponseDTO { get; set; } = new List<BoardACCListResponseDTO>();
    }

    public class BoardACCListResponseDTO
    {
        public string CorrespondenceID { get; set; }
        public string ACCDescription { get; set; }
        public string PropertyAddress { get; set; }
        public string PropertyAddress2 { get; set; }
        /// <summary>
        /// The street number is numeric while the unit number is text.
        /// </summary>
        public int StreetNo { get; set; }
        public string UnitNo { get; set; }
        public DateTime AutoApproveDate { get; set; }
        public DateTime ARCCreatedDate { get; set; }
        public DateTime FormrcvdDate { get; set; }
        public DateTime SentToARCDate { get; set; }
        public DateTime LastReadDate { get; set; }
        public DateTime ApproveAlertDate { get; set; }
        public int NumUnRead { get; set; }
        public int NumAutoApprove { get; set; }
        public bool IsStatus { get; set; }
        public string Status { get; set; }
        public bool RedStatus { get; set; }
        public bool YellowStatus { get; set; }
    }

    public class BoardACCDetailRequestDTO
    {
        /// <summary>
        /// The same string correspondence id is the key for the attachment, note and committee
        /// decision requests below.
        /// </summary>
        public string CorrespondenceID { get; set; }
    }

    public class BoardACCDetailResponseDTO : ResponseDTO
    {
        public int Numarcchairman { get; set; }
        public int CorreID { get; set; }
        public int ArcResponseID { get; set; }
        public int NumStatusID { get; set; }
        public string ArcDetail { get; set; }
        public string PropertyAddress { get; set; }
        /// <summary>
        /// The five detail lists below all start empty; ACCNoteDTO and ACCStatusDTO come from the
        /// AccRequests DTOs namespace.
        /// </summary>
        public List<BoardACCNoteDTO> ListBoardAccNoteDTO { get; set; } = new List<BoardACCNoteDTO>();
        public List<BoardACCAttachmentDTO> ListBoardACCAttachmentDTO { get; set; } = new List<BoardACCAttachmentDTO>();
        public List<ACCNoteDTO> ListACCNoteDTO { get; set; } = new List<ACCNoteDTO>();
        public List<CorrespondenceDTO> ListCorrespondenceDTO { get; set; } = new List<CorrespondenceDTO>();
        public List<ACCStatusDTO> ListACCStatusDTO { get; set; } = new List<ACCStatusDTO>();
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string Unit { get; set; }
        public string AccType { get; set; }
        public int ARCEdit { get; set; }
        public int CMABoardACCReviewNotesShow { get; set; }
        public int IsUserAddComment { get; set; }
        public string ACCReviewCommittee { get; set; }
        public int ISACCBoardDecisionChange { get; set; }
        public string CompanyName { get; set; }
    }

    public class BoardACCNoteDTO
    {
        /// <summary>
        /// The date arrives here as text, unlike CorrespondenceDTO's NoteDate, which is a DateTime.
        /// </summary>
        public string Date { get; set; }
        public string NoteType { get; set; }
        public string Note { get; set; }
    }

    public class BoardACCAttachmentDTO
    {
        public string ImageLinkID { get; set; }
        public string RequestID { get; set; }
        /// <summary>
        /// Nullable, so a missing creation date or file size stays null instead of becoming a
        /// default value.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
        public string DocType { get; set; }
        public int? FileSize { get; set; }
        public string FileName { get; set; }
        public string DataBaseName { get; set; }
    }

    public class CorrespondenceDTO
    {
        public DateTime NoteDate { get; set; }
        public string TxtNote { get; set; }
    }

    public class BoardACCAttachmentRequestDTO
    {
        public string CorrespondenceID { get; set; }
        public string BoardACCAttachmentID { get; set; }
    }

    public class BoardACCAttachmentResponseDTO : ResponseDTO
    {
        public int? FileSize { get; set; }
        /// <summary>
        /// Holds the file content as a Base64 string; Convert.FromBase64String turns it back into
        /// bytes.
        /// </summary>
        public string AttachmentToBase64String { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
    }

    public class BoardACCNoteRequestDTO
    {
        public string CorrespondenceID { get; set; }
        public string ACCNote { get; set; }
    }

    public class BoardACCNoteResponseDTO : ResponseDTO
    {
        /// <summary>
        /// Tells whether the note was stored.
        /// </summary>
        public bool Saved { get; set; }
    }

    public class BoardCommitteeDecisionRequestDTO
    {
        public string CorrespondenceID { get; set; }
        /// <summary>
        /// The status and response ids are sent as strings, like the correspondence id.
        /// </summary>
        public string StatusID { get; set; }
        public string ResponseID { get; set; }
        public string ResponseDetail { get; set; }
    }
}
