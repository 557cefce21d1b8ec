/*
 * Response to an invoice approval request. Its Saved flag raises OnPropertyChanged only when the
 * stored value actually changes.
 */
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models.BoardInvoiceApproval
{
    public class BoardApproveInvoiceResponseModel: BaseResponseModel
    {
        private bool _saved;
        public bool Saved
        {
            get => _saved;
            set
            {
                // Assigning the current value returns early, so bindings are not refreshed
                // needlessly.
                if (_saved == value)
                {
                    return;
                }
                _saved = value;
                OnPropertyChanged(nameof(Saved));
            }
        }
    }
}
