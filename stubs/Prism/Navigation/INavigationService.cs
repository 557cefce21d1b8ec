// Stand-in for Prism's navigation contracts: the service each view model navigates with and the callbacks pages and
// view models receive.
using System;
using System.Threading.Tasks;

namespace Prism.Navigation
{
    public interface INavigationService
    {
        /// <summary>
        /// Navigates by page names: "X" or "A/B" pushes, "../" goes back one page per "../", "/X" or "/../X" starts a new
        /// page stack, "X?key=value" adds value to X's parameters. Failures come back in the result, not as exceptions.
        /// </summary>
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        /// <summary>Goes back one page (or closes the modal page); the page revealed receives the parameters.</summary>
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null);

        /// <summary>Goes back to the first page of the current NavigationPage.</summary>
        Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null);
    }

    public interface INavigationResult
    {
        bool Success { get; }

        Exception Exception { get; }
    }

    public class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }

        public Exception Exception { get; set; }
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware
    {
    }

    public interface IDestructible
    {
        void Destroy();
    }
}
