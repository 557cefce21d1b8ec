/*
 * Plain invoice record of amounts, dates, number and linked image ids, with no change
 * notification.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class InvoiceModel
    {
        public decimal MnyInvoiceTotal { get; set; }

        public decimal NetAmount { get; set; }

        public bool HasCredits { get; set; }

        public DateTime? InvoiceDate { get; set; }

        public DateTime? DueDate { get; set; }

        public int InvoiceExpenseGlToBoard { get; set; }

        /// <summary>
        /// Holds ids only; attachment content is carried separately by InvoiceAttachmentModel.
        /// </summary>
        public List<int> ImageLinksID { get; set; }

        public string InvoiceNumber { get; set; }
    }
}
