/*
 * Violation detail response from the service, adding sub-violations and message lists to the
 * inherited base, plus an HTML-ready summary of the sub-violations.
 */
using SelviRo.Core.DTOs;
using SelviRo.Violations.Models;
using System.Collections.Generic;

namespace SelviRo.Violations.DTOs
{
    public class ViolationDetailResponseDTO : ViolationDetailResponseBase, IResponseDTO
    {
        public List<SubViolationDescriptionDTO> ListSubViolationDescriptionDTO { get; set; }
        /// <summary>
        /// Joins each sub-violation with a non-blank name as "Name - Description&lt;br/&gt;",
        /// skipping blank names. For example, A/x and B/y give "A - x&lt;br/&gt;B - y&lt;br/&gt;";
        /// a null or empty list yields an empty string.
        /// </summary>
        public string ShowDescription
        {
            get
            {
                string descriptionToShow = string.Empty;
                if(ListSubViolationDescriptionDTO != null && ListSubViolationDescriptionDTO.Count > 0)
                {
                    foreach (var subViolation in ListSubViolationDescriptionDTO)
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
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
	}
}
