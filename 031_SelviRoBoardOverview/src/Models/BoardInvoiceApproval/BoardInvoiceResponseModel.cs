/*
 * Response that carries the invoices for the board list, with change notification on the list
 * property.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class BoardInvoiceResponseModel: BaseResponseModel
    {
        private List<BoardInvoiceModel> _boardInvoiceList;
        public List<BoardInvoiceModel> BoardInvoiceList
        {
            get => _boardInvoiceList;
            set
            {
                // Reference comparison: only assigning a different list instance notifies, not
                // changes made inside the current list.
                if (Equals(_boardInvoiceList, value))
                {
                    return;
                }
                _boardInvoiceList = value;
                OnPropertyChanged(nameof(BoardInvoiceList));
            }
        }
    }
}
