using System;
using System.Threading.Tasks;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Core.Extensions
{
    public static class NavigationServiceExtensions
    {
        /// <summary>
        /// Navigates like NavigateAsync; a navigation that fails is reported in an alert (on the
        /// main thread, not awaited) instead of passing silently.
        /// </summary>
        public static async Task<INavigationResult> NavAndAlertAsync(this INavigationService navigationService, string path, INavigationParameters parameters = null)
        {
            var result = await navigationService.NavigateAsync(path, parameters);
            if (!result.Success)
            {
                var message = result.Exception?.Message ?? StringResources.SomethingWentWrong;
                Console.Error.WriteLine($"Navigation to {path} failed: {result.Exception}");
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var page = Application.Current?.MainPage;
                    if (page != null)
                    {
                        await page.DisplayAlert(StringResources.ERROR, message, StringResources.DialogOKButton);
                    }
                });
            }
            return result;
        }

        /// <summary>
        /// Opens the add-note page for the item parentId (its id, as a number or numeric text); the
        /// page hands the note back to attachedViewModel.AddNote.
        /// </summary>
        public static Task<INavigationResult> NavigateToAddNotePageAsync(this INavigationService navigationService, IAddNote attachedViewModel, object parentId)
        {
            return NavigateToAddNoteTitlePageAsync(navigationService, attachedViewModel, parentId, null);
        }

        /// <summary>
        /// Opens the add-note page with its own title.
        /// </summary>
        public static Task<INavigationResult> NavigateToAddNoteTitlePageAsync(this INavigationService navigationService, IAddNote attachedViewModel, object parentId, string title)
        {
            var parameters = new NavigationParameters
            {
                { "AttachedViewModel", attachedViewModel },
                { "ParentId", Convert.ToInt32(parentId) }
            };
            if (title != null)
            {
                parameters.Add("Title", title);
            }
            return navigationService.NavigateAsync(nameof(Views.AddNotePage), parameters);
        }
    }
}
