/*
 * Work order detail lookup: the request names a work order id with user verification, and the
 * response gathers that order's text fields, optional dates, attachments and notes.
 */
using SelviRo.Core.DTOs;
using SelviRo.WorkOrder.DTOs;
using SelviRo.WorkOrder.Models;
using System;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderDetailRequestDTO : IRequestDto
    {
        public string WorkOrderID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }

    }
    public class WorkOrderDetailResponseDTO : IResponseDTO
    {
        /// <summary>
        /// True marks work order comments as not editable; this type only carries the value.
        /// </summary>
        public bool IsNotEditableWorkorderComment { get; set; }
        public string WorkOrderID { get; set; }
        /// <summary>
        /// Attachments reuse the WorkOrderAttachmentRequest model and notes reuse
        /// WorkOrderRequestNote, whose NoteDate is a string.
        /// </summary>
        public List<WorkOrderAttachmentRequest> ListWorkOrderAttachment { get; set; }
        public List<WorkOrderRequestNote> ListWorkOrderNote { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? FollowUpDate { get; set; }
        public string WorkOrderDescription { get; set; }
        public string Contact { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string Status { get; set; }
        public string Phone { get; set; }
        public string EmailAddress { get; set; }
        public string Vendor { get; set; }
        public string MaintenanceItem { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// These lists have no initializer and stay null until set.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }

    }
}
