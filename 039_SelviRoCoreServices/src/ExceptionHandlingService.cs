/*
 * Turns exceptions into a log entry and a user-facing alert. HandleException can post the
 * exception to the log client in the background. Unless told not to show a message, it then queues
 * a dialog on the main thread, choosing the text from an explicit message or from the exception
 * type; some types also trigger navigation. GetExceptionSource builds the source string sent along
 * with the exception.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Localization;
using System.Net.Http;
using Prism.Navigation;

namespace SelviRo.Core.Services
{
    public class ExceptionHandlingService : IExceptionHandlingService
    {
        private readonly IDialogService _dialogService;
        private readonly IExceptionLogServiceClient _logServiceClient;
        private readonly INavigationService _navigationService;

        public ExceptionHandlingService(IDialogService dialogService, INavigationService navigationService, IExceptionLogServiceClient logServiceClient)
        {
            _dialogService = dialogService;
            _navigationService = navigationService;
            _logServiceClient = logServiceClient;
        }

        /// <summary>
        /// Returns before either the log post or the dialog finishes, because neither is awaited,
        /// so the caller cannot observe their outcome.
        /// </summary>
        public void HandleException(Exception exception, string source, bool showMessage = true, 
            string messageTitle = null, string message = null, bool persistError = true)
        {
            try
            {
                string title = messageTitle ?? AppInfo.Name;

                if (persistError)
                {
                    // Fire-and-forget: the post runs on the thread pool, and any failure stays
                    // inside that task.
                    Task.Run(async () => await _logServiceClient.PostException(exception, source));
                }

                if (!showMessage)
                {
                    return;
                }

                // Dialogs have to be shown on the UI thread, so choosing and displaying the dialog
                // is queued there even when this method is called from a background thread.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Add more specific exception type if-statements to handle user-friendly error messages.
                    if (message != null)
                    {
                        // An explicit message wins over every type check. After that the first
                        // matching branch is used, so the order of the checks decides which text
                        // an exception gets.
                        await _dialogService.ShowErrorMessage(message, title);
                    }
                    else if (exception is ConnectionException)
                    {
                        // Only when the single connection profile is cellular does the user see
                        // the Wi-Fi-required text. Any other mix of profiles, or none, gets the
                        // generic no-connection alert.
                        if (Connectivity.ConnectionProfiles?.Count() == 1 && Connectivity.ConnectionProfiles?.FirstOrDefault() == ConnectionProfile.Cellular)
                        {
                            await _dialogService.ShowErrorMessage(
                                string.Format(StringResources.CellalurDataRequest, AppInfo.Name), 
                                StringResources.WiFiRequired);
                        }
                        else
                        {
                            await _dialogService.ShowNoInternetConnection(title);
                        }
                    }
                    else if (exception is ValidationException)
                    {
                        // Here the exception message becomes the dialog title, and the body is the
                        // standard something-went-wrong text.
                        await _dialogService.ShowSomethingWentWrong(exception.Message);
                    }
                    else if (exception is RequestException)
                    {
                        await _dialogService.ShowSomethingWentWrong(title);
                    }
                    else if (exception is HttpRequestException)
                    {
                        if (Connectivity.ConnectionProfiles.Count() == 1 && Connectivity.ConnectionProfiles?.FirstOrDefault() == ConnectionProfile.Cellular)
                        {
                            await _dialogService.ShowErrorMessage(
                                string.Format(StringResources.CellalurDataRequest, AppInfo.Name), 
                                StringResources.WiFiRequired);
                        }
                        else
                        {
                            await _dialogService.ShowUnableToReachServer(title);
                        }
                    }
                    else if (exception is FeatureNotSupportedException)
                    {
                        await _dialogService.ShowErrorMessage("Feature is not supported on this device.");
                    }
                    else if (exception is PermissionException || exception is ResponseException)
                    {
                        // These messages are shown as they are; for ResponseException that is the
                        // server's exceptionMessage or the raw body, as set by ApiService.
                        await _dialogService.ShowErrorMessage(exception.Message);
                    }
                    else if(exception is LoginEmailPasswordException)
                    {
                        await _dialogService.ShowNotification(StringResources.LoginInvalidCredentialsTitle, StringResources.LoginInvalidCredentialsMessage, StringResources.DialogOKButton);
                    }
                    else if (exception is EmailPasswordException)
                    {
                        await _dialogService.ShowErrorMessage(exception.Message);

                        // After the message, the franchise build goes to the auth page and any
                        // other build goes to the login page.
                        if (AppConfig.IsFranchise)
                        {
                            await _navigationService.NavigateAsync(PageNameConstants.NAMEOF_AUTH_PAGE);
                        }
                        else
                        {
                            await _navigationService.NavigateAsync(PageNameConstants.NAMEOF_LOGIN_PAGE);
                        }
                        
                    }
                    else if (exception is AssociationAccessException)
                    {
                        await _dialogService.ShowErrorMessage(exception.Message);
                    }

                    // If condition is not met to be handled -- show generic ErrorOccurred alert
                    else
                    {
                        await _dialogService.ShowSomethingWentWrong(title);
                    }

                    return;
                });
            }
            catch (Exception e)
            {
                // Only failures before the dialog is queued reach this catch; errors inside the
                // queued code are outside this try.
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Use this for adding context to where exception occurred so it's easier to track down the cause of the problem.
        /// </summary>
        /// <param name="className"></param>
        /// <param name="methodName"></param>
        /// <returns></returns>
        public static string GetExceptionSource(string className, string methodName)
        {
            // Example: ("HomePage", "Load") gives "HomePage.Load".
            return className + "." + methodName;
        }
    }
}
