/*
 * Plain record of a description, an invoice total and an amount.
 */
namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class InvoiceOverviewModel
    {
        public string Decription { get; set; }
        public decimal InvoiceTotal { get; set; }
        public decimal Amount { get; set; }
    }
}
