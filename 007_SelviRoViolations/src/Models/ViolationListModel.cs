/*
 * Summary row for one violation in a list, with display text derived from the date, the two
 * descriptions and the sub-violations. The status color here is a plain settable value, unlike the
 * detail model, which computes its color from Status.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Color = System.Drawing.Color;

namespace SelviRo.Violations.Models
{
    public class ViolationListModel
    {
        public string ViolationID { get; set; }
        public DateTime? Date { get; set; }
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
        public string Description { get; set; } 
        public string CorrespondenceDescription { get; set; }
        /// <summary>
        /// e.g. "Fence" and "Notice 1" give "Fence - Notice 1"; a blank correspondence text returns
        /// Description alone.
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
        public Color StatusTextColor { get; set; }
        public string ColorCode { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// OpenStatus and CloseStatus are independent flags; nothing here keeps them consistent
        /// with Status or with each other.
        /// </summary>
        public bool OpenStatus { get; set; }
        public bool CloseStatus { get; set; }
        public List<SubViolationDescriptionModel> SubViolations { get; set; }
        /// <summary>
        /// Same flattening as ViolationDetailResponseModel.ShowDescription: entries with blank
        /// names are skipped, and each kept entry ends with "&lt;br/&gt;".
        /// </summary>
        public string ShowDescription
        {
            get
            {
                string ShowDescription = string.Empty;
                if (SubViolations != null && SubViolations.Count > 0)
                {
                    foreach (var item in SubViolations)
                    {
                        if (!string.IsNullOrWhiteSpace(item.SubViolationName))
                            ShowDescription = ShowDescription + item.SubViolationName + " - " + item.SubViolationDescription + "<br/>";
                    }
                }
                return ShowDescription;
            }
        }
    }
}
