/*
 * Receives success and error callbacks, each with a data string.
 */
namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPayabliViewModel
    {
        void OnCallBackSuccess(string data);

        void OnCallBackError(string data);
    }
}
