/*
 * Shared implementation of IViolationDetailResponse. It stores the violation's fields and computes
 * display values from them on each read, so the derived text stays in step with the stored data.
 * Subclasses add their own data, as ViolationDetailResponseModel does with sub-violations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SelviRo.Core.Localization;

namespace SelviRo.Violations.Models
{
    public abstract class ViolationDetailResponseBase : IViolationDetailResponse
    {
        public bool IsNotEditableViolationsComment { get; set; }
        public string ViolationID { get; set; }
        public DateTime? Date { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string CorrespondenceDescription { get; set; }
        public string Status { get; set; }
        public string ColorCode { get; set; }
        public string Comment { get; set; }
        public string ViolationDescription { get; set; }
        public string AccountNo { get; set; }
        public int StreetNo { get; set; }
        public string Unit { get; set; }
        public string Address { get; set; }
        public string Address1 { get; set; }
        public string StatusColor { get; set; }
        public List<ViolationAttachmentResponse> ListViolationAttachmentResponse { get; set; }
        public List<ViolationsNoteResponse> ListViolationsNoteResponse { get; set; }
        /// <summary>
        /// Built from StreetNo and Address1; Address is not read. With StreetNo 12, Address1 "Main
        /// St" and Unit "4B", the result is "12 Main St , " followed by the localized unit label
        /// and " :4B". A blank Unit drops that whole suffix.
        /// </summary>
        public string GetAddress
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Unit))
                    return StreetNo + " " + Address1;

                return StreetNo + " " + Address1 + " , " + StringResources.App_Unit + " :" + Unit;
            }
        }
        public string DateToShow
        {
            get
            {
                if (Date.HasValue)
                    return Date.Value.ToString("MM/dd/yyyy");
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Joins the two descriptions with " - " only when the correspondence text is non-blank;
        /// otherwise returns Description unchanged, even if it is null.
        /// </summary>
        public string DescriptionToShow
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CorrespondenceDescription))
                    return Description + " - " + CorrespondenceDescription;
                else
                    return Description;
            }
        }
        /// <summary>
        /// "Open" and "Approved" are compared case-sensitively and give red; any other status,
        /// including null, reaches the second branch and gives gray.
        /// </summary>
        public Color TextColor
        {
            get
            {
                var textColor = new Color();
                if (Status == "Open" || Status == "Approved")
                    textColor = Color.Red;
                else if (Status != "Open" || Status != "Approved")
                    textColor = Color.Gray;
                return textColor;
            }
        }
    }
}
