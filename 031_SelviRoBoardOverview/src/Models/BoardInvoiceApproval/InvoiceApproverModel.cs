/*
 * One approver entry for an invoice, with text properties for showing its date and approval flag.
 */
using System;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class InvoiceApproverModel
    {
        public DateTime ApproveDate { get; set; }
        public string ApproverName { get; set; }
        public string IsApproved { get; set; }

        public string ApproveDateText
        {
            get
            {
                // "hh" is a 12-hour clock paired with the "tt" AM/PM designator; for example,
                // 14:05:09 formats as 02:05:09 PM.
                return ApproveDate.ToString("MM/dd/yyyy hh:mm:ss tt");
            }
        }

        public string IsApprovedText
        {
            get
            {
                // The comparison is exact and case-sensitive.
                if (IsApproved == "Y")
                {
                    return "Yes";
                }

                // Any value other than "Y" or "N", including null or "y", shows as an empty
                // string.
                return IsApproved == "N" ? "No" : string.Empty;
            }
        }
    }
}
