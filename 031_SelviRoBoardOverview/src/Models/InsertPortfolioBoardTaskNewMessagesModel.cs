/*
 * Carries a new task message with the same fields and derived text as the request model, but holds
 * its attachments in listAttachment.
 */
using SelviRo.Core.Models;
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.Models
{
    public class InsertPortfolioBoardTaskNewMessagesModel
    {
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
        /// <summary>
        /// Registered users (UserId above zero) show "First Last", even when both parts are empty;
        /// anyone else shows UserName.
        /// </summary>
        public string GetName
        {
            get
            {
                if (UserId > 0)
                {
                    return $"{this.FirstName} {this.LastName}";
                }
                else
                {
                    return $"{this.UserName}";
                }
            }
        }
        public string GetEnteredDate
        {
            get
            {
                // The null check and the MinValue check both lead to an empty string; other dates
                // are rendered with the culture-dependent default format.
                if (EnteredDate != null && EnteredDate > DateTime.MinValue)
                    return EnteredDate.ToString();
                else
                    return string.Empty;
            }
        }
        public int PropertyId { get; set; }
        public int NumImportance { get; set; }
        public int NumAttention { get; set; }
        public int PortfolioBoardTaskId { get; set; }
        public List<AttachmentModel> listAttachment { get; set; }
    }
}
