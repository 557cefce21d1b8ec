/*
 * Carries one request's detail back to the caller: its identity, type, status and description,
 * plus notes, attachments and the validation and exception messages from the call. The constructor
 * gives every list an empty value, so callers can add to or loop over them without a null check.
 * RequestDateText turns the optional date into display text.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;
using SelviRo.AccRequests.Models;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestResponseDTO : IResponseDTO
    {
        /// <summary>
        /// The note and attachment lists have no initializer on their properties, so this
        /// constructor is what keeps them from starting as null.
        /// </summary>
        public ACCRequestResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
            ListACCRequestNote = new List<AccRequestResponseNote>();
            ListACCRequestAttachment = new List<AccRequestAttachment>();
        }

        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        public string RequestID { get; set; }
        public string RequestType { get; set; }
        public DateTime? RequestDate { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public int StatusID { get; set; }

        public string RequestDateText
        {
            get
            {
                // Gives two-digit month, two-digit day and four-digit year; the '/' is replaced by
                // the current culture's date separator, and a missing date becomes an empty
                // string.
                if (RequestDate.HasValue)
                { return RequestDate.Value.ToString("MM/dd/yyyy"); }
                return string.Empty;
            }
        }

        public bool IsNotEditableACCRequest { get; set; }


        public List<AccRequestResponseNote> ListACCRequestNote { get; set; }
        public List<AccRequestAttachment> ListACCRequestAttachment { get; set; }

    }
}
