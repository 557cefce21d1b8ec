/*
 * Flat record for one invoice row in a board list, with read-only text properties that format its
 * amounts and dates for display.
 */
using System;
using SelviRo.Core.Utility;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class BoardInvoiceModel
    {
        public string InvoiceID { get; set; }
        public decimal MnyInvoiceTotal { get; set; }
        public decimal NetAmount { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public string VendorID { get; set; }
        public string VendorName { get; set; }
        public bool HasCredits { get; set; }
        public bool CreditMemoEnabled { get; set; }

        public string MnyInvoiceTotalText
        {
            // Formatting is delegated to the ToEnUsCurrencyFormat extension, so the result does
            // not depend on this class.
            get { return MnyInvoiceTotal.ToEnUsCurrencyFormat(); }
        }

        public string NetAmountText
        {
            get { return NetAmount.ToEnUsCurrencyFormat(); }
        }

        public string InvoiceDateText
        {
            get
            {
                // A missing date shows as an empty string rather than a default date.
                if (InvoiceDate == null)
                {
                    return string.Empty;
                }
                else
                {
                    // The custom format pads month and day to two digits, and each slash is
                    // replaced by the current culture's date separator.
                    return $"{InvoiceDate:MM/dd/yyyy}";
                }
            }
        }

        public string DueDateText
        {
            get
            {
                // A missing due date shows as an empty string.
                if (DueDate == null)
                {
                    return string.Empty;
                }
                else
                {
                    return $"{DueDate:MM/dd/yyyy}";
                }
            }
        }
    }
}
