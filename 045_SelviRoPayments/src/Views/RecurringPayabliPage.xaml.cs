/*
 * Xamarin.Forms page that hosts PayabliWebView and, each time it appears, hands the web view the
 * success and error callbacks of its IPayabliViewModel binding context under the names
 * onCallBackSuccess and onCallBackError.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Profile.Views;
using SelviRo.Profile.ViewModels;
using SelviRo.Payments.ViewModels;
using SelviRo.Core.Extensions;
using SelviRo.Payments.ViewModels.Core;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecurringPayabliPage : PageBase
    {
        public RecurringPayabliPage()
        {
            // Builds the XAML-defined elements, including PayabliWebView, which OnAppearing relies
            // on.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A null binding context or one of another type leaves the web view without either
            // callback.
            if (BindingContext is IPayabliViewModel viewModel)
            {
                PayabliWebView.RegisterAction(viewModel.OnCallBackSuccess, "onCallBackSuccess");
                PayabliWebView.RegisterAction(viewModel.OnCallBackError, "onCallBackError");
            }
        }
    }
}
