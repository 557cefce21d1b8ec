using System;
using System.Threading.Tasks;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using Xamarin.Essentials;

namespace SelviRo.Common.Services
{
    /// <summary>
    /// Compares the store's version with the running one and offers the update when the store's is
    /// newer. A store that can't be reached is not the user's concern: the check then passes.
    /// </summary>
    public class AppStoreVersionChecker : IVersionService
    {
        private readonly IAppStore _appStore;
        private readonly IDialogService _dialogService;

        public AppStoreVersionChecker(IAppStore appStore, IDialogService dialogService)
        {
            _appStore = appStore;
            _dialogService = dialogService;
        }

        public async Task CheckVersion()
        {
            try
            {
                var latest = await _appStore.GetLatestVersionNumber();
                if (Version.TryParse(latest, out var latestVersion)
                    && Version.TryParse(VersionTracking.CurrentVersion, out var currentVersion)
                    && latestVersion > currentVersion)
                {
                    if (await _dialogService.ShowMessage(StringResources.Alert, $"Version {latest} is in the store. Update now?",
                        StringResources.DialogYes, StringResources.DialogNo))
                    {
                        await _appStore.OpenAppInStore();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"Version check failed: {ex.Message}");
            }
        }
    }
}
