using SelviRo.Core.Views;
using SelviRo.Payments.ViewModels.Core;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    /// <summary>
    /// The Payabli card form of a one-time card payment; the form's callbacks reach the view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OneTimePayabliPage : PageBase
    {
        public OneTimePayabliPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext is IPayabliViewModel viewModel)
            {
                // These names must match the callback names used by the hosted form.
                PayabliWebView.RegisterAction(viewModel.OnCallBackSuccess, "onCallBackSuccess");
                PayabliWebView.RegisterAction(viewModel.OnCallBackError, "onCallBackError");
            }
        }
    }
}
