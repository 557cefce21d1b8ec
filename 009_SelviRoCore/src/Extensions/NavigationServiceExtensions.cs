using System;
using System.Threading.Tasks;
using SelviRo.Core.Localization;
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
    }
}
