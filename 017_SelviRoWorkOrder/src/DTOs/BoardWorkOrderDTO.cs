/*
 * Holds one work order for board screens: raw nullable dates, contact, address, vendor, estimate,
 * attachments and notes, plus get-only properties that turn those values into display text. Each
 * date property ending in ToShow gives MM/dd/yyyy text, or an empty string when the date is null.
 * PrintedEmailDateToShow and WorkOrderTypeDescription build on those results to make small HTML
 * fragments with bold and line-break tags. Estimate renders the decimal as a dollar string.
 * Nothing is cached, so every display value is rebuilt on each read.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderDTO
    {
        public string WO { get; set; }
        public DateTime? Issued { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string CreatedDateToShow
        {
            get
            {
                if (CreatedDate.HasValue)
                {
                    // In a .NET custom format the slash stands for the culture's date separator,
                    // so under a culture with a different separator the text changes; this holds
                    // for every MM/dd/yyyy call here.
                    return CreatedDate.Value.ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public DateTime? EmailedDate { get; set; }
        public string EmailedDateToShow
        {
            get
            {
                if (EmailedDate.HasValue)
                {
                    return EmailedDate.Value.ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public DateTime? DueDate { get; set; }
        public string DueDateToShow
        {
            get
            {
                if (DueDate.HasValue)
                {
                    return DueDate.Value.ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string IssueDateToShow
        {
            get
            {
                if (Issued.HasValue)
                {
                    return Issued.Value.ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string FollowUpDateToShow
        {
            get
            {
                if (FollowUpDate.HasValue)
                {
                    return FollowUpDate.Value.ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string PrintedDateToShow
        {
            get
            {
                // Differs from IssueDateToShow only in also rejecting DateTime.MinValue: an Issued
                // set to MinValue shows as empty here, while IssueDateToShow still formats it.
                if (Issued.HasValue && Issued > DateTime.MinValue)
                    return Issued.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }
        }
        public string PrintedEmailDateToShow
        {
            get
            {
                // The comparison uses the full DateTime, time of day included, so an Issued and
                // EmailedDate on the same day at different times skip this branch and reach the
                // next one, which shows the same date twice, as P and as E.
                if (Issued.HasValue && Issued == EmailedDate)
                {
                    return string.Format("<b>P/E: </b>{0}", PrintedDateToShow);
                }
                else if (Issued.HasValue && Issued != EmailedDate && !string.IsNullOrWhiteSpace(EmailedDateToShow) && !string.IsNullOrWhiteSpace(PrintedDateToShow))
                {
                    // Both dates exist and differ, and both display strings must be non-blank; an
                    // Issued of MinValue fails that test and falls through to the E-only case.
                    return string.Format("<b>P: </b>{0} <br> <b>E: </b>{1}", PrintedDateToShow, EmailedDateToShow);
                }
                else if (!string.IsNullOrWhiteSpace(PrintedDateToShow))
                {
                    // Reached when Issued is set, is not MinValue, and EmailedDate is null,
                    // because the branch above needs a non-blank emailed date.
                    return string.Format("<b>P: </b>{0}", PrintedDateToShow);
                }
                else if (!string.IsNullOrWhiteSpace(EmailedDateToShow))
                {
                    // Reached when EmailedDate is set and Issued is null, or is MinValue while
                    // differing from EmailedDate.
                    return string.Format("<b>E: </b>{0}", EmailedDateToShow);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string WorkOrderTypeDescription
        {
            get
            {
                // Whitespace-only values count as missing. When both are present they are joined
                // by a space, an HTML line-break tag and a space, so type Plumbing with
                // description Leak gives those two words on separate lines.
                if (!string.IsNullOrWhiteSpace(WorkOrderType) && !string.IsNullOrWhiteSpace(WorkOrderDescription))
                {
                    return string.Format("{0} <br> {1}", WorkOrderType, WorkOrderDescription);
                }
                else if (!string.IsNullOrWhiteSpace(WorkOrderType))
                {
                    return string.Format("{0}", WorkOrderType);
                }
                else if (!string.IsNullOrWhiteSpace(WorkOrderDescription))
                {
                    return string.Format("{0}", WorkOrderDescription);
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public DateTime? FollowUpDate { get; set; }
        public string WorkOrderDescription { get; set; }
        public string Status { get; set; }
        public string Contact { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string Vendor { get; set; }
        public string Phone { get; set; }
        public string eMail { get; set; }
        public string Txtstatusdescr { get; set; }
        public string WorkOrderType { get; set; }
        public decimal? mnyEstimate { get; set; }
        public string VendorName { get; set; }
        public string Estimate
        {
            get
            {
                // Always two decimals after a dollar sign: 12.5 gives $12.50, a null estimate
                // gives $0.00, and -3 gives $-3.00 because the minus sign stays inside the
                // formatted number.
                if (mnyEstimate.HasValue)
                {
                    return "$" + mnyEstimate.Value.ToString("0.00");
                }
                else
                {
                    return "$0.00";
                }
            }
        }
        /// <summary>
        /// The attachment and note lists are not initialised here, so they stay null until
        /// assigned.
        /// </summary>
        public List<BoardWorkOrderImageResponseDTO> WorkOrderAttachments { get; set; }
        public List<BoardWorkOrderNoteDTO> WorkOrderNotes { get; set; }
        public string WorkLocation { get; set; }
        public string ContactType { get; set; }
        public string CreatedBy { get; set; }
        public string CommonArea { get; set; }
        public string HomeOwner { get; set; }
        public VendorDTO VendorDetail { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
    }
}
