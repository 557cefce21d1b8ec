/*
 * Describes a recent vendor transaction and collapses its invoice label to a fixed text when the
 * description marks several invoices.
 */
using System;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class InvoiceVendorRecentModel
    {
        public string VendorName { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Amount { get; set; }
        public string InvoiceNumber { get; set; }
        public decimal InvoiceID { get; set; }
        public int InvoicesPaid { get; set; }
        public decimal TransactionID { get; set; }
        public string Description { get; set; }
        public decimal InvoiceTotal { get; set; }
        public string InvoiceText
        {
            get
            {
                // The null check keeps EndsWith from throwing; "Paid - Multiple Invoices" matches,
                // while any other description falls back to InvoiceNumber.
                if(Description != null && Description.EndsWith("Multiple Invoices"))
                {
                    return "Multiple Invoices";
                }
                else
                {
                    return InvoiceNumber;
                }
            }        
        }
        public bool HasMultiInvoices
        {
            get
            {
                // Also true if InvoiceNumber itself equals that text.
                return InvoiceText == "Multiple Invoices";
            }
        }
    }
}
