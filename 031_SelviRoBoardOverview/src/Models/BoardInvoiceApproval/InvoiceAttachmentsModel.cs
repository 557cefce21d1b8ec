/*
 * Response that carries the attachments of an invoice, with change notification on the list
 * property.
 */
using System.Collections.Generic;
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class InvoiceAttachmentsModel : BaseResponseModel
    {
        private List<InvoiceAttachmentModel> _listInvoiceAttachment;
        public List<InvoiceAttachmentModel> ListInvoiceAttachment
        {
            get => _listInvoiceAttachment;
            set
            {
                // Reference comparison: replacing the list notifies, while adding or removing
                // items in the existing list does not.
                if (Equals(_listInvoiceAttachment, value))
                {
                    return;
                }
                _listInvoiceAttachment = value;
                OnPropertyChanged(nameof(ListInvoiceAttachment));
            }
        }
    }
}
