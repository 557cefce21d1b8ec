/*
 * Shows alerts, prompts and action sheets on the Xamarin.Forms application's current main page,
 * which must be set when these are called. Overloads without a title use the app name from
 * AppInfo. The optional callback runs after the dialog closes, under rules that differ per dialog
 * kind. The shortcut methods at the end build common error alerts from localized strings.
 */
using SelviRo.Core.Localization;
using Xamarin.Essentials;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public class DialogService : IDialogService
    {
        public async Task ShowNotification(string message, string confirmText, Action confirmationAction = null)
        {
            await ShowNotification(AppInfo.Name, message, confirmText, confirmationAction);
        }

        /// <summary>
        /// With only one button, the callback runs whenever the alert is dismissed.
        /// </summary>
        public async Task ShowNotification(string title, string message, string confirmText, Action confirmationAction = null)
        {
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, confirmText);

            if(confirmationAction != null) 
            {
                confirmationAction.Invoke();
            }
        }

        public async Task<bool> ShowMessage(string message, string confirmText, string cancelText, Action confirmationAction = null)
        {
            return await ShowMessage(AppInfo.Name, message, confirmText, cancelText, confirmationAction);
        }

        public async Task<bool> ShowMessage(string title, string message, string confirmText, string cancelText, Action confirmationAction = null)
        {
            // DisplayAlert returns true only for the confirm button, so the callback runs only in
            // that case.
            bool result = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, confirmText, cancelText);

            if (result && confirmationAction != null)
            {
                confirmationAction.Invoke();
            }

            return result;
        }

        public async Task<string> ShowPrompt(string message, string confirmText, string cancelText, Action confirmationAction = null)
        {
            return await ShowPrompt(AppInfo.Name, message, confirmText, cancelText, confirmationAction);
        }

        public async Task<string> ShowPrompt(string title, string message, string confirmText, string cancelText, Action confirmationAction = null)
        {
            string result = await Xamarin.Forms.Application.Current.MainPage.DisplayPromptAsync(title, message, confirmText, cancelText);
            // A cancelled prompt returns null and skips the callback. Confirming with an empty
            // field returns an empty string and still runs it.
            if (result != null)
            {
                confirmationAction?.Invoke();
            }

            return result;
        }

        public async Task<string> ShowActionSheet(string[] options, string cancelText, Action confirmationAction = null)
        {
            return await ShowActionSheet(AppInfo.Name, options, cancelText, confirmationAction);
        }

        public async Task<string> ShowActionSheet(string title, string[] options, string cancelText, Action confirmationAction = null)
        {
            // No destructive button is offered. The callback runs after any outcome, cancel
            // included, so it cannot react only to a choice.
            string result = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet(title, cancelText, null, options);
            confirmationAction?.Invoke();

            return result;
        }

        //
        // Any and all shortcut functions to dialog service/message/notification things goes here.
        // Common uses include accessing a few Strings pertaining to the notification task.
        //
        public async Task ShowSomethingWentWrong(string messageTitle = null)
        {
            // Any text may come in as the title; ExceptionHandlingService passes a
            // ValidationException's message here.
            string title = messageTitle ?? AppInfo.Name;
            string message = StringResources.SomethingWentWrong;

            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, StringResources.DialogOKButton);
        }

        public async Task ShowUnableToReachServer(string messageTitle = null)
        {
            string title = messageTitle ?? AppInfo.Name;
            string message = StringResources.UnableToReachServer;

            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, StringResources.DialogOKButton);
        }

        public async Task ShowErrorMessage(string message, string messageTitle = null)
        {
            string title = messageTitle ?? AppInfo.Name;

            // The OK label goes in the cancel slot with no confirm text, so only that one button
            // is offered and the result is ignored.
            await ShowMessage(title, message, null, StringResources.DialogOKButton);
        }

        public async Task ShowNoInternetConnection(string messageTitle = null)
        {
            string title = messageTitle ?? StringResources.NetworkError;
            // The localized text takes the app name as its format argument.
            string message = string.Format(StringResources.NetworkConnectionError, AppInfo.Name);

            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, StringResources.DialogOKButton);
        }

    }
}
