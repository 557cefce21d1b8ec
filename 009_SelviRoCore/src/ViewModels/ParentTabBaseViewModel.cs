using System.Threading.Tasks;
using Prism.Navigation;
using SelviRo.Config.Services;

namespace SelviRo.Core.ViewModels
{
    /// <summary>
    /// Base for tab root view models that other tabs resolve and ask to navigate within their own
    /// stack.
    /// </summary>
    public abstract class ParentTabBaseViewModel : ViewModelBase
    {
        protected ParentTabBaseViewModel(IConfigService configService) : base(configService)
        {
        }

        /// <summary>
        /// Navigate to the desired page.
        /// </summary>
        /// <param name="path">
        /// This will (probably) be the Name of a page
        /// e.g. "^/Notification", "/Notification", "Notification", "MeetingsPage", "^MeetingsPage"
        /// don't forget the forward slashes "/" where necessary.
        /// </param>
        /// <param name="parameters">Additional key/value's to pass to the next page.</param>
        /// <returns></returns>
        public virtual async Task NavigateToPage(string path, INavigationParameters parameters = null) { }
    }
}
