using System.Threading.Tasks;

namespace SelviRo.Common.Services
{
    /// <summary>
    /// The app's listing in the device's store; the platform head registers it.
    /// </summary>
    public interface IAppStore
    {
        Task<string> GetLatestVersionNumber();
        Task OpenAppInStore();
    }
}
