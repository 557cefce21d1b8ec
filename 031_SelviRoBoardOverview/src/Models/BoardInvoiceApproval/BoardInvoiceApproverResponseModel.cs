/*
 * Response that carries the list of approvers for an invoice, with change notification on the list
 * property.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class BoardInvoiceApproverResponseModel: BaseResponseModel
    {
        private List<InvoiceApproverModel> _listInvoiceApprover;
        public List<InvoiceApproverModel> ListInvoiceApprover
        {
            get => _listInvoiceApprover;
            set
            {
                // List equality is reference equality, so reassigning the same list instance after
                // editing its items raises no notification; a new list instance does.
                if (Equals(_listInvoiceApprover, value))
                {
                    return;
                }
                _listInvoiceApprover = value;
                OnPropertyChanged(nameof(ListInvoiceApprover));
            }
        }
    }
}
