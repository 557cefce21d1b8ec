/*
 * Violation detail extended with sub-violations, which ShowDescription flattens into text
 * separated by "<br/>" breaks.
 */
using System.Collections.Generic;

namespace SelviRo.Violations.Models
{
    public class ViolationDetailResponseModel : ViolationDetailResponseBase
    {
        public List<SubViolationDescriptionModel> ListSubViolationDescriptionDTO { get; set; }
        /// <summary>
        /// Each entry with a non-blank name adds "name - description&lt;br/&gt;"; e.g. entries A/x
        /// and B/y give "A - x&lt;br/&gt;B - y&lt;br/&gt;". A null or empty list gives an empty
        /// string.
        /// </summary>
        public string ShowDescription
        {
            get
            {
                string ShowDescription = string.Empty;
                if (ListSubViolationDescriptionDTO != null && ListSubViolationDescriptionDTO.Count > 0)
                {
                    foreach (var item in ListSubViolationDescriptionDTO)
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
