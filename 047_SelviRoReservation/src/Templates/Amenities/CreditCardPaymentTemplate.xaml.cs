using SelviRo.Reservation.ViewModels.Amenities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates.Amenities
{
    /// <summary>
    /// The card form of a booking: the gateway's form in a web view, Payabli's or RevoPay's as the
    /// reservation's payment options say. The form's answers go to the booking's view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditCardPaymentTemplate : ContentView
    {
        public CreditCardPaymentTemplate()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is AmenityBookingViewModel viewModel)
            {
                // These names must match the callback names used by the hosted form.
                PayabliWebView.RegisterAction(viewModel.OnCallBackSuccess, "onCallBackSuccess");
                PayabliWebView.RegisterAction(viewModel.OnCallBackError, "onCallBackError");
                RevoPayWebView.RegisterAction(viewModel.ScriptCallback);
            }
        }
    }
}
