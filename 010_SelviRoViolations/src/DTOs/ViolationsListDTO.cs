/*
 * One row of the violations list as the app shows it: raw fields from the service plus computed
 * text for the date, the description and the sub-violations, and a Xamarin.Forms color for the
 * status.
 */
using SelviRo.Core.DTOs;
using SelviRo.Violations.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SelviRo.Violations.DTOs
{
    public class ViolationsListDTO
    {
        public string ViolationID { get; set; }
        public DateTime? Date { get; set; }
        /// <summary>
        /// Empty when Date is null, otherwise month/day/year of the date part.
        /// </summary>
        public string DateToShow
        {
            get
            {
                return Date.HasValue ? Date.Value.Date.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
        public string Description { get; set; }
        public string CorrespondenceDescription { get; set; }
        /// <summary>
        /// Appends the correspondence text after " - " only when it is not blank. For example,
        /// "Fence" and "Height" give "Fence - Height", while a blank one leaves just "Fence".
        /// </summary>
        public string DescriptionToShow
        {
            get
            {
                return !string.IsNullOrWhiteSpace(CorrespondenceDescription) ? Description + " - " + CorrespondenceDescription : Description;
            }
        }
        public Color StatusTextColor { get; set; }
        public string ColorCode { get; set; }
        public string Status { get; set; }
        public bool OpenStatus { get; set; }
        public bool CloseStatus { get; set; }
        public List<SubViolationDescriptionDTO> SubViolations { get; set; }
        /// <summary>
        /// Builds the same &lt;br/&gt;-separated "Name - Description" text as the detail response,
        /// skipping sub-violations with a blank name.
        /// </summary>
        public string ShowDescription
        {
            get
            {
                string descriptionToShow = string.Empty;
                if (SubViolations != null && SubViolations.Count > 0)
                {
                    foreach (var subViolation in SubViolations)
                    {
                        if (!string.IsNullOrWhiteSpace(subViolation.SubViolationName))
                        {
                            descriptionToShow += subViolation.SubViolationName + " - " + subViolation.SubViolationDescription + "<br/>";
                        }
                    }
                }
                return descriptionToShow;
            }
        }
    }
}
