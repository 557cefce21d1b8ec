/*
 * Shows a credit card detail page whose web view is linked to its view model, and warns the user
 * about the billing zip code when the international card switch is turned on. The dialog service
 * comes in through the constructor, and the view model is read from the binding context each time
 * the page appears.
 */
using System;
using SelviRo.Core.Services;
using SelviRo.Core.Views;
using SelviRo.Payments.ViewModels.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RecurringCreditCardDetailPage : PageBase
{
    private readonly DialogService _dialogService;

    public RecurringCreditCardDetailPage(DialogService dialogService)
    {
        _dialogService = dialogService;
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // If the binding context does not implement the view model interface, no action is
        // registered with the web view.
        if (BindingContext is ICreditCardDetailViewModel vm)
        {
            CreditCardWebView.RegisterAction(vm.ScriptCallback);
        }
    }

    private async void CreditSwitch_Toggled(object sender, ToggledEventArgs e)
    {
        // Only turning the switch on shows the notice; turning it off does nothing.
        if (e.Value)
        {
            await _dialogService.ShowNotification(title: "International Credit Card:", 
                                                  message: "You have selected to use an international credit card for your payment. When entering in your credit card information, please use the US zip code associated with your property for the billing zip code.", 
                                                  confirmText: SelviRo.Core.Localization.StringResources.DialogOKButton, 
                                                  new Action(() =>
                                                  { /* There is nothing to do when pressing the "OK" button, but a callback is required */ }));
        }
    }
}
