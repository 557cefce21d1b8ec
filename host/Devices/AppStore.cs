// Plays the phone's part: the app's listing in the device's store. This machine has no store: the listing holds
// the version that is installed, and opening it prints what a phone would open.
using System;
using System.Threading.Tasks;
using SelviRo.Common.Services;
using Xamarin.Essentials;

namespace SelviRo.Host.Devices
{
    public class AppStore : IAppStore
    {
        public Task<string> GetLatestVersionNumber() => Task.FromResult(VersionTracking.CurrentVersion);

        public Task OpenAppInStore()
        {
            Console.WriteLine($"[store] {AppInfo.PackageName}");
            return Task.CompletedTask;
        }
    }
}
