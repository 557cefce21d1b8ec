/*
 * Response that carries the recent-invoice entries for a vendor, with change notification raised
 * when the list property changes.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class BoardInvoiceVendorResponseModel: BaseResponseModel
    {
        private List<InvoiceVendorRecentModel> _listInvoiceVendorRecent;
        public List<InvoiceVendorRecentModel> ListInvoiceVendorRecent
        {
            get => _listInvoiceVendorRecent;
            set
            {
                // Reference comparison: mutating the existing list in place does not notify, while
                // assigning a new instance does.
                if (Equals(_listInvoiceVendorRecent, value))
                {
                    return;
                }
                _listInvoiceVendorRecent = value;
                OnPropertyChanged(nameof(ListInvoiceVendorRecent));
            }
        }
    }
}
