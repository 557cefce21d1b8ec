/*
 * Card entry view that merges the payment, address, options and header contracts, switches between
 * a web view and a form view, and receives script results through ScriptCallback.
 */
using SelviRo.Payments.ViewModels.Enums;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface ICreditCardDetailViewModel : IPaymentViewModel, IPropertyAddressViewModel, IPaymentOptionsViewModel, IPaymentsHeaderViewModel
    {
        bool ShowWebView { get; }
        bool ShowFormView { get; }

        WebViewSource WebViewSource { get; }

        void ScriptCallback(string data);
    }
}
