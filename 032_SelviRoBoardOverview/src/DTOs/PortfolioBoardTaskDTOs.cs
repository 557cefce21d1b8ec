/*
 * Defines the shapes used for board action items, also called portfolio board tasks. A list
 * request picks a tab and date range and carries the caller's verification, and the list response
 * holds one detail row per item. One item's messages and attachments come back in a detail message
 * response. A new message is posted with its files as AttachmentDTO entries, and the response
 * returns a Saved flag and a note id. A single file is downloaded by its image link id and
 * returned as an AttachmentModel.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.DTOs
{
    /// <summary>
    /// Action item list request: "1" in OpenPendingTask or CompletedTask picks the tab; the dates
    /// bound the completed ones.
    /// </summary>
    public class PortfolioBoardTaskRequestDTO : IRequestDto
    {
        public string OpenPendingTask { get; set; }
        public string CompletedTask { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// The only request type in this file that implements IRequestDto, so it alone carries a
        /// UserVerificationDTO.
        /// </summary>
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }

    public class PortfolioBoardTaskResponseDTO : ResponseDTO
    {
        /// <summary>
        /// Starts empty, so a tab with no action items gives an empty list.
        /// </summary>
        public List<PortfolioBoardTaskDetailResponseDTO> ListPortfolioBoardTaskDetailResponseDTO { get; set; } = new List<PortfolioBoardTaskDetailResponseDTO>();
    }

    public class PortfolioBoardTaskDTO
    {
        public string AssociationName { get; set; }
        public string Actionitem { get; set; }
        public string TaskCategory { get; set; }
        public string TaskDescription { get; set; }
    }

    public class PortfolioBoardTaskDetailResponseDTO
    {
        public string PortfolioBoardTaskId { get; set; }
        public string ActionItem { get; set; }
        public string TaskCategory { get; set; }
        public DateTime DueDate { get; set; }
        public string Message { get; set; }
        public string TaskStatus { get; set; }
        public int NumTotal { get; set; }
        public string MessageCount { get; set; }
        /// <summary>
        /// NumTotal and NumUnRead are ints, while MessageCount is a string.
        /// </summary>
        public int NumUnRead { get; set; }
        public int PropertyId { get; set; }
        public string PropertyHOId { get; set; }
        public int StreetNo { get; set; }
        public string PropertyAddress { get; set; }
        public string Unit { get; set; }
        public string TaskMessage { get; set; }
    }

    public class PortfolioBoardTaskMessageRequestDTO
    {
        public string PortfolioBoardTaskID { get; set; }
    }

    public class PortfolioBoardTaskDetailMessageResponseDTO : ResponseDTO
    {
        public List<PortfolioTaskAttachmentDTO> ListPortfolioTaskAttachmentDTO { get; set; } = new List<PortfolioTaskAttachmentDTO>();
        public List<PortfolioBoardTaskMessageDTO> ListPortfolioBoardTaskMessageDTO { get; set; } = new List<PortfolioBoardTaskMessageDTO>();
        /// <summary>
        /// PropertyId is a string here but an int in PortfolioBoardTaskDetailResponseDTO.
        /// </summary>
        public string PropertyId { get; set; }
        public string PropertyHOId { get; set; }
        public int StreetNo { get; set; }
        public string PropertyAddress { get; set; }
        /// <summary>
        /// IsClosedStatus and TaskStatus are ints here, while the list row carries TaskStatus as a
        /// string.
        /// </summary>
        public int IsClosedStatus { get; set; }
        public string TaskDescription { get; set; }
        public int TaskStatus { get; set; }
    }

    public class PortfolioBoardTaskMessageDTO
    {
        public string PortfolioBoardTaskId { get; set; }
        public string PortfolioBoardTaskMsgId { get; set; }
        public string AssociationId { get; set; }
        public string UserId { get; set; }
        public string Task { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Nullable, so a message may come without an entered date.
        /// </summary>
        public DateTime? EnteredDate { get; set; }
        public string PropertyId { get; set; }
        public int numPublic { get; set; }
        public int NumImportance { get; set; }
        public int NumAttention { get; set; }
        /// <summary>
        /// Starts empty, so a message without files gives an empty list.
        /// </summary>
        public List<AttachmentDTO> listAttachmentDTO { get; set; } = new List<AttachmentDTO>();
    }

    public class PortfolioTaskAttachmentDTO
    {
        /// <summary>
        /// BoardTaskMsgId is an int, while the message ids in PortfolioBoardTaskMessageDTO are
        /// strings.
        /// </summary>
        public int BoardTaskMsgId { get; set; }
        public string AttachmentName { get; set; }
        public string AttachmentId { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// A long, while AttachmentDTO.FileSize is an int, so copying a size from here to there
        /// needs a narrowing conversion.
        /// </summary>
        public long FileSize { get; set; }
        public DateTime? FileDate { get; set; }
    }

    /// <summary>
    /// A file that goes with an action item message, sent as base64.
    /// </summary>
    public class AttachmentDTO
    {
        public string PortfolioBoardTaskMsgId { get; set; }
        public string AttachmentId { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public int FileSize { get; set; }
        public DateTime? CreatedDate { get; set; }
        /// <summary>
        /// The file content encoded as base64 text.
        /// </summary>
        public string AttachmentToBase64String { get; set; }
    }

    public class InsertPortfolioBoardTaskMessageRequestDTO
    {
        /// <summary>
        /// The task id appears both as the string strBoardTaskId and as the int
        /// PortfolioBoardTaskId.
        /// </summary>
        public string strBoardTaskId { get; set; }
        public int BoardTaskMsgId { get; set; }
        public int AssociationId { get; set; }
        public int UserId { get; set; }
        public string Task { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public DateTime? EnteredDate { get; set; }
        public int numPublic { get; set; }
        public int PropertyId { get; set; }
        public int NumImportance { get; set; }
        public int NumAttention { get; set; }
        public int PortfolioBoardTaskId { get; set; }
        /// <summary>
        /// Has no initializer, so it is null unless set, unlike the list in
        /// PortfolioBoardTaskMessageDTO.
        /// </summary>
        public List<AttachmentDTO> listAttachmentDTO { get; set; }
    }

    public class InsertPortfolioBoardTaskMessageResponseDTO : ResponseDTO
    {
        public bool Saved { get; set; }
        /// <summary>
        /// The new note's id comes back as a string.
        /// </summary>
        public string PortfolioBoardTaskNoteID { get; set; }
    }

    public class DownLoadPortfolioBoardMessageFileRequestDTO
    {
        public string ImageLinkId { get; set; }
    }

    public class DownLoadPortfolioBoardMessageFileResponseDTO : ResponseDTO
    {
        /// <summary>
        /// AttachmentModel comes from SelviRo.Core.Models.
        /// </summary>
        public AttachmentModel Attachmentmodel { get; set; }
    }
}
