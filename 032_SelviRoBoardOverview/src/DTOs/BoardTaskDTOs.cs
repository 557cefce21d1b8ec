/*
 * Defines the shapes used for board tasks. The task list response nests task rows inside
 * categories. A task's messages are requested by a string task id, and each message carries its
 * own attachment list. The types also cover posting a new message, fetching or adding an
 * attachment, a collection history and an account ledger with its previous balance. Response types
 * derive from ResponseDTO. BoardTaskAttachmentResponse also derives from it, so a single
 * attachment comes back with the shared response members.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.DTOs
{
    /// <summary>
    /// Board tasks grouped by category, as GetBoardTaskList answers.
    /// </summary>
    public class BoardTaskResponseDTO : ResponseDTO
    {
        /// <summary>
        /// Outer list with one entry per category; starts empty.
        /// </summary>
        public List<BoardTaskDetailResponseDTO> ListBoardTaskDetailResponseDTO { get; set; } = new List<BoardTaskDetailResponseDTO>();
    }

    public class BoardTaskDetailResponseDTO
    {
        public string Category { get; set; }
        /// <summary>
        /// The tasks of this category; starts empty, so a category with no tasks gives an empty
        /// list.
        /// </summary>
        public List<BoardTaskResponseListDTO> BoardTaskResponseListDTO { get; set; } = new List<BoardTaskResponseListDTO>();
    }

    public class BoardTaskResponseListDTO
    {
        public int BoardTaskId { get; set; }
        public int PropertyId { get; set; }
        public string PropertyHOId { get; set; }
        public int StreetNo { get; set; }
        public string PropertyAddress { get; set; }
        public string Task { get; set; }
        /// <summary>
        /// DueDate and NotifyDate are not nullable, so an unset value holds DateTime.MinValue.
        /// </summary>
        public DateTime DueDate { get; set; }
        public DateTime NotifyDate { get; set; }
        public int NumTotal { get; set; }
        public int NumUnread { get; set; }
        public string Unit { get; set; }
    }

    public class BoardTaskMessageRequestDTO
    {
        /// <summary>
        /// The task id travels as a string here, while BoardTaskResponseListDTO.BoardTaskId is an
        /// int.
        /// </summary>
        public string BoardTaskID { get; set; }
    }

    public class BoardTaskMessageResponseDTO : ResponseDTO
    {
        public List<BoardTaskMessageResponse> ListBoardTaskMessageResponse { get; set; } = new List<BoardTaskMessageResponse>();
    }

    /// <summary>
    /// One task message; the ids come encrypted.
    /// </summary>
    public class BoardTaskMessageResponse
    {
        public string BoardTaskId { get; set; }
        public string BoardTaskMsgId { get; set; }
        public string UserId { get; set; }
        public string Task { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public DateTime EnteredDate { get; set; }
        public DateTime LastReadDate { get; set; }
        public string AttachmentId { get; set; }
        /// <summary>
        /// Starts empty, so a message without files gives an empty list rather than null.
        /// </summary>
        public List<BoardTaskAttachmentResponse> ListBoardTaskAttachmentResponse { get; set; } = new List<BoardTaskAttachmentResponse>();
    }

    /// <summary>
    /// A new task message: the message's fields plus the encrypted task id and the sender.
    /// </summary>
    public class BoardTaskRequestDTO
    {
        public string BoardTaskID { get; set; }
        public string Task { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public int Attention { get; set; }
        public int Importance { get; set; }
        public string UserFirstName { get; set; }
        public string UserLastName { get; set; }
    }

    public class TaskMessageResponseDTO : ResponseDTO
    {
        public bool Saved { get; set; }
        /// <summary>
        /// MessageID is an int, while BoardTaskAddAttachmentRequestDTO.BoardMessageID is a string,
        /// so passing one to the other needs a conversion.
        /// </summary>
        public int MessageID { get; set; }
    }

    public class BoardTaskAttachmentRequestDTO
    {
        public string BoardTaskAttachmentID { get; set; }
        public string BoardTaskID { get; set; }
    }

    /// <summary>
    /// An attachment of a task or action item message; AttachmentID null means no file.
    /// </summary>
    public class BoardTaskAttachmentResponse : ResponseDTO
    {
        public string AttachmentID { get; set; }
        public string AttachmentToBase64String { get; set; }
        public string AttachmentName { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// FileSize and CreatedDate are nullable and stay null when AttachmentID is null.
        /// </summary>
        public long? FileSize { get; set; }
        public DateTime? CreatedDate { get; set; }
    }

    public class BoardTaskAddAttachmentRequestDTO
    {
        public string BoardMessageID { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        /// <summary>
        /// An int?, unlike the long? FileSize of BoardTaskAttachmentResponse, so sizes beyond
        /// int.MaxValue bytes do not fit.
        /// </summary>
        public int? FileSize { get; set; }
        public DateTime? CreatedDate { get; set; }
        /// <summary>
        /// The file content encoded as base64 text.
        /// </summary>
        public string AttachmentToBase64String { get; set; }
    }

    public class BoardTaskAddAttachmentResponseDTO : ResponseDTO
    {
        public bool Saved { get; set; }
    }

    public class BoardTaskCollectionResponseDTO : ResponseDTO
    {
        /// <summary>
        /// Starts empty, so a property with no collection history gives an empty list.
        /// </summary>
        public List<CollectionDTO> ListCollectionDTO { get; set; } = new List<CollectionDTO>();
    }

    public class CollectionDTO
    {
        public DateTime CreatedDate { get; set; }
        public string Action { get; set; }
        public string FromDescription { get; set; }
        public string ToDescription { get; set; }
        public string UserName { get; set; }
    }

    public class AccountLeaderResponseDTO : ResponseDTO
    {
        public decimal PreviousBalance { get; set; }
        public DateTime BalanceDateThrough { get; set; }
        /// <summary>
        /// The ledger lines; starts empty.
        /// </summary>
        public List<LedgerPropertyDTO> ListLedgerPropertyDTO { get; set; } = new List<LedgerPropertyDTO>();
    }

    public class LedgerPropertyDTO
    {
        /// <summary>
        /// TransactionId is a decimal, not an int.
        /// </summary>
        public decimal TransactionId { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public string CheckNumber { get; set; }
        public decimal MoneyAmount { get; set; }
    }
}
