/*
 * Wraps a list of invoice overview entries in one response object.
 */
using System.Collections.Generic;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class MultipleInvoiceResponseModel
    {
        public List<InvoiceOverviewModel> ListInvoice { get; set; }
    }
}
