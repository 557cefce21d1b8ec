/*
 * Contract for one violation's detail as shown to the user. It holds raw settable fields filled
 * from a response, plus four get-only members derived from those fields for display.
 * ViolationDetailResponseBase is the implementation that supplies those derivation rules.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SelviRo.Violations.Models
{
    public interface IViolationDetailResponse
    {
        bool IsNotEditableViolationsComment { get; set; }
        string ViolationID { get; set; }
        DateTime? Date { get; set; }
        string Type { get; set; }
        string Description { get; set; }
        string CorrespondenceDescription { get; set; }
        string Status { get; set; }
        string ColorCode { get; set; }
        string Comment { get; set; }
        string ViolationDescription { get; set; }
        string AccountNo { get; set; }
        int StreetNo { get; set; }
        string Unit { get; set; }
        string Address { get; set; }
        string Address1 { get; set; }
        string StatusColor { get; set; }
        /// <summary>
        /// Attachments and notes are typed to the concrete response classes, so every
        /// implementation shares those models.
        /// </summary>
        List<ViolationAttachmentResponse> ListViolationAttachmentResponse { get; set; }
        List<ViolationsNoteResponse> ListViolationsNoteResponse { get; set; }
        string GetAddress { get; }
        string DateToShow { get; }
        string DescriptionToShow { get; }
        Color TextColor { get; }
    }
}
