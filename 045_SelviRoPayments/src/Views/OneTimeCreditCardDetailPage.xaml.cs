using System;
using SelviRo.Core.Services;
using SelviRo.Core.Views;
using SelviRo.Payments.ViewModels.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    /// <summary>
    /// The RevoPay card form of a one-time card payment; the form's callback reaches the view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OneTimeCreditCardDetailPage : PageBase
    {
        private readonly DialogService _dialogService;

        public OneTimeCreditCardDetailPage(DialogService dialogService)
        {
            _dialogService = dialogService;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext is ICreditCardDetailViewModel vm)
            {
                CreditCardWebView.RegisterAction(vm.ScriptCallback);
            }
        }

        private async void CreditSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (e.Value)
            {
                await _dialogService.ShowNotification(title: "International Credit Card:",
                                                      message: "You have selected to use an international credit card for your payment. When entering in your credit card information, please use the US zip code associated with your property for the billing zip code.",
                                                      confirmText: SelviRo.Core.Localization.StringResources.DialogOKButton,
                                                      new Action(() => { }));
            }
        }
    }
}
