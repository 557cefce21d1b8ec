/*
 * Declares the app's user dialogs. Each dialog kind comes as a pair of overloads, and the second
 * one adds a leading title. Most methods also take an optional Action alongside their texts.
 */
using System;
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public interface IDialogService
    {
        Task ShowNotification(string message, string confirmText, Action confirmationAction = null);
        Task ShowNotification(string title, string message, string confirmText, Action confirmationAction = null);

        /// <summary>
        /// Unlike ShowNotification, these take a cancel text and return a bool to the caller.
        /// </summary>
        Task<bool> ShowMessage(string message, string confirmText, string cancelText, Action confirmationAction = null);
        Task<bool> ShowMessage(string title, string message, string confirmText, string cancelText, Action confirmationAction = null);

        Task<string> ShowPrompt(string message, string confirmText, string cancelText, Action confirmationAction = null);
        Task<string> ShowPrompt(string title, string message, string confirmText, string cancelText, Action confirmationAction = null);

        /// <summary>
        /// Takes the choices as a string array plus a cancel text and returns a string.
        /// </summary>
        Task<string> ShowActionSheet(string[] options, string cancelText, Action confirmationAction = null);
        Task<string> ShowActionSheet(string title, string[] options, string cancelText, Action confirmationAction = null);

        /// <summary>
        /// Canned messages whose title argument may be omitted.
        /// </summary>
        Task ShowSomethingWentWrong(string messageTitle = null);
        Task ShowUnableToReachServer(string messageTitle = null);
        Task ShowNoInternetConnection(string messageTitle = null);

        Task ShowErrorMessage(string message, string messageTitle = null);
    }
}
