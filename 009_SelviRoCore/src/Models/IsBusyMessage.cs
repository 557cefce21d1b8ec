/*
 * Message carrying a busy flag, which ViewModelBase copies into IsBusy on receipt.
 */
namespace SelviRo.Core.Models
{
    public class IsBusyMessage
    {
        public IsBusyMessage(bool isBusy)
        {
            IsBusy = isBusy;
        }

        public bool IsBusy { get; private set; }
    }
}
