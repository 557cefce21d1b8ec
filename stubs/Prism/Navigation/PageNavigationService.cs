// Stand-in for Prism's page navigation service: creates pages registered for navigation (view model by the container,
// with a navigation service bound to its page), pushes, pops and replaces them in the Xamarin.Forms page tree, and
// calls OnNavigatedFrom / OnNavigatedTo / Destroy on the pages and view models involved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Logging;
using Prism.Navigation.TabbedPages;
using Prism.Navigation.Xaml;
using Prism.Unity;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class PageNavigationService : INavigationService
    {
        private readonly UnityContainerExtension _container;
        private readonly Application _application;
        private readonly Page _page;

        /// <summary>page is the page navigated from; null gives the app's service, which navigates from the visible page.</summary>
        internal PageNavigationService(UnityContainerExtension container, Application application, Page page)
        {
            _container = container;
            _application = application;
            _page = page;
        }

        private Page Anchor => _page ?? PageUtilities.GetVisiblePage(_application);

        private INavigation ModalNavigation => _application.MainPage.Navigation;

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) =>
            RunAsync($"to '{name}'", () => NavigateCoreAsync(name, parameters ?? new NavigationParameters(), useModalNavigation, animated));

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null) =>
            RunAsync("back", () => GoBackCoreAsync(Anchor, 1, parameters ?? new NavigationParameters(), true, true));

        public Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null) =>
            RunAsync("back to the root page", () => GoBackToRootCoreAsync(parameters ?? new NavigationParameters()));

        private async Task<INavigationResult> RunAsync(string what, Func<Task> work)
        {
            try
            {
                await OnUiThreadAsync(work);
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                if (_container.Instance.IsRegistered<ILoggerFacade>())
                {
                    _container.Instance.Resolve<ILoggerFacade>().Log($"Navigation {what} failed: {ex}");
                }

                return new NavigationResult { Success = false, Exception = ex };
            }
        }

        /// <summary>
        /// Page changes run on the UI thread. While the app is being constructed (its OnInitialized may block the UI thread
        /// until the first navigation is done) they run on the calling thread instead.
        /// </summary>
        private static Task OnUiThreadAsync(Func<Task> work)
        {
            // When called off the UI thread, this stub posts the page changes to the UI thread and
            // waits for them to finish, unlike Prism's own service, which runs them on whatever
            // thread calls it.
            if (!Device.IsInvokeRequired || PrismApplicationBase.IsInitializing)
            {
                return work();
            }

            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await work();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }

        private async Task NavigateCoreAsync(string name, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            var segments = UriParsingHelper.Parse(name, out var absolute, out var backSteps);
            if (segments.Count == 0 && (backSteps == 0 || absolute || _application.MainPage == null))
            {
                throw new ArgumentException($"'{name}' names no page.", nameof(name));
            }

            if (absolute || _application.MainPage == null)
            {
                await ResetAsync(segments, parameters, animated);
                return;
            }

            var anchor = Anchor;
            if (backSteps > 0)
            {
                anchor = await GoBackCoreAsync(anchor, backSteps, parameters, segments.Count == 0, animated);
            }

            if (segments.Count > 0)
            {
                await PushAsync(anchor, segments, parameters, useModalNavigation == true, animated, backSteps == 0);
            }
        }

        /// <summary>Makes the first page the app's main page (closing modal pages) and pushes the others after it.</summary>
        private async Task ResetAsync(List<UriSegment> segments, INavigationParameters parameters, bool animated)
        {
            var created = segments.Select(segment => CreatePage(segment, parameters)).ToList();
            var removed = new List<Page>();
            var oldMainPage = _application.MainPage;
            if (oldMainPage != null)
            {
                NotifyFrom(PageUtilities.GetVisiblePage(_application), parameters, NavigationMode.New);
                while (oldMainPage.Navigation.ModalStack.Count > 0)
                {
                    removed.Add(await oldMainPage.Navigation.PopModalAsync(false));
                }

                removed.Add(oldMainPage);
            }

            _application.MainPage = created[0].Page;
            for (int i = 1; i < created.Count; i++)
            {
                await PushPageAsync(created[i - 1].Page, created[i].Page, false, animated);
            }

            NotifyTo(created, NavigationMode.New);
            PageUtilities.DestroyPages(removed);
        }

        /// <summary>Pushes the pages after anchor: into its NavigationPage, else as modal pages.</summary>
        private async Task PushAsync(Page anchor, List<UriSegment> segments, INavigationParameters parameters, bool modal, bool animated, bool notifyLeaving)
        {
            var created = segments.Select(segment => CreatePage(segment, parameters)).ToList();
            if (notifyLeaving)
            {
                NotifyFrom(PageUtilities.GetVisiblePage(_application), parameters, NavigationMode.New);
            }

            var previous = anchor;
            foreach (var (page, _) in created)
            {
                await PushPageAsync(previous, page, modal && previous == anchor, animated);
                previous = page;
            }

            NotifyTo(created, NavigationMode.New);
        }

        private async Task PushPageAsync(Page previous, Page page, bool modal, bool animated)
        {
            var navigationPage = previous as NavigationPage ?? PageUtilities.GetNavigationPage(previous);
            if (navigationPage != null && !modal)
            {
                await navigationPage.PushAsync(page, animated);
            }
            else
            {
                await ModalNavigation.PushModalAsync(page, animated);
            }
        }

        /// <summary>Goes back steps pages from anchor (a page of a NavigationPage, else a modal page) and returns the page revealed.</summary>
        private async Task<Page> GoBackCoreAsync(Page anchor, int steps, INavigationParameters parameters, bool notifyRevealed, bool animated)
        {
            var removed = new List<Page>();
            for (int step = 0; step < steps; step++)
            {
                var navigationPage = PageUtilities.GetNavigationPage(anchor);
                var modalStack = _application.MainPage?.Navigation.ModalStack;
                Page leaving;
                if (navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1)
                {
                    leaving = navigationPage.CurrentPage;
                    if (step == 0)
                    {
                        NotifyFrom(PageUtilities.GetVisiblePage(leaving), parameters, NavigationMode.Back);
                    }

                    await navigationPage.PopAsync(animated);
                    anchor = navigationPage.CurrentPage;
                }
                else if (modalStack != null && modalStack.Count > 0)
                {
                    leaving = modalStack[modalStack.Count - 1];
                    if (step == 0)
                    {
                        NotifyFrom(PageUtilities.GetVisiblePage(leaving), parameters, NavigationMode.Back);
                    }

                    await ModalNavigation.PopModalAsync(animated);
                    anchor = PageUtilities.GetVisiblePage(_application);
                }
                else
                {
                    throw new InvalidOperationException("There is no page to go back to.");
                }

                removed.Add(leaving);
            }

            if (notifyRevealed)
            {
                NotifyTo(new List<(Page, INavigationParameters)> { (anchor, parameters) }, NavigationMode.Back);
            }

            PageUtilities.DestroyPages(removed);
            return anchor;
        }

        private async Task GoBackToRootCoreAsync(INavigationParameters parameters)
        {
            var navigationPage = PageUtilities.GetNavigationPage(Anchor)
                ?? throw new InvalidOperationException("The page is not in a NavigationPage.");
            var stack = navigationPage.Navigation.NavigationStack;
            if (stack.Count < 2)
            {
                return;
            }

            var removed = stack.Skip(1).ToList();
            NotifyFrom(PageUtilities.GetVisiblePage(navigationPage.CurrentPage), parameters, NavigationMode.Back);
            await navigationPage.PopToRootAsync();
            NotifyTo(new List<(Page, INavigationParameters)> { (navigationPage.RootPage, parameters) }, NavigationMode.Back);
            PageUtilities.DestroyPages(removed);
        }

        /// <summary>Creates the page registered under the segment's name, with its view model, and its parameters (the query's added).</summary>
        private (Page Page, INavigationParameters Parameters) CreatePage(UriSegment segment, INavigationParameters parameters)
        {
            var registration = _container.FindView(segment.Name)
                ?? throw new KeyNotFoundException($"No page is registered for navigation as '{segment.Name}'.");
            var pageParameters = new NavigationParameters(parameters.Concat(segment.Query));
            var page = typeof(NavigationPage).IsAssignableFrom(registration.View) && registration.View.GetConstructor(Type.EmptyTypes) != null
                ? (Page)Activator.CreateInstance(registration.View)
                : (Page)_container.Instance.Resolve(registration.View);
            if (registration.ViewModel != null)
            {
                Autowire(page, registration.ViewModel);
            }

            if (page is TabbedPage tabbedPage)
            {
                SetUpTabs(tabbedPage, pageParameters);
            }

            return (page, pageParameters);
        }

        /// <summary>Creates the view model by the container, with a navigation service bound to page, as page's BindingContext.</summary>
        private void Autowire(Page page, Type viewModelType)
        {
            var navigationService = new PageNavigationService(_container, _application, page);
            PageNavigation.SetNavigationService(page, navigationService);
            page.BindingContext = _container.Instance.Resolve(viewModelType, new DependencyOverride(typeof(INavigationService), navigationService));
        }

        /// <summary>Gives each tab's own page its registered view model (unless it has its own), selects the tab named by selectedTab.</summary>
        private void SetUpTabs(TabbedPage tabbedPage, INavigationParameters parameters)
        {
            foreach (var tab in tabbedPage.Children.ToList())
            {
                var root = TabbedPageExtensions.GetTabRootPage(tab);
                var registration = _container.FindView(root.GetType());
                if (registration?.ViewModel != null && (root.BindingContext == null || root.BindingContext == tabbedPage.BindingContext))
                {
                    Autowire(root, registration.ViewModel);
                }
            }

            var selectedTab = parameters.GetValue<string>(KnownNavigationParameters.SelectedTab);
            if (!string.IsNullOrEmpty(selectedTab))
            {
                tabbedPage.SelectTab(selectedTab);
            }

            tabbedPage.TrackActiveTab();
        }

        private static INavigationParameters WithMode(INavigationParameters parameters, NavigationMode mode)
        {
            var copy = new NavigationParameters(parameters);
            copy.Set(KnownNavigationParameters.NavigationMode, mode);
            return copy;
        }

        private static void NotifyFrom(Page page, INavigationParameters parameters, NavigationMode mode)
        {
            var copy = WithMode(parameters, mode);
            PageUtilities.InvokeViewAndViewModelAction<INavigatedAware>(page, aware => aware.OnNavigatedFrom(copy));
        }

        /// <summary>
        /// OnNavigatedTo on each page in order, and on the pages it shows that aren't in the list (a NavigationPage's top
        /// page, every tab).
        /// </summary>
        private static void NotifyTo(List<(Page Page, INavigationParameters Parameters)> pages, NavigationMode mode)
        {
            var seen = new HashSet<object>();
            var listed = new HashSet<Page>(pages.Select(p => p.Page));
            foreach (var (page, parameters) in pages)
            {
                var copy = WithMode(parameters, mode);
                foreach (var arriving in ArrivingPages(page, listed))
                {
                    PageUtilities.InvokeViewAndViewModelAction<INavigatedAware>(arriving, aware => aware.OnNavigatedTo(copy), seen);
                }
            }
        }

        private static IEnumerable<Page> ArrivingPages(Page page, HashSet<Page> listed)
        {
            yield return page;
            var inner = page is NavigationPage navigationPage && navigationPage.CurrentPage != null ? new[] { navigationPage.CurrentPage }
                : page is TabbedPage tabbedPage ? tabbedPage.Children.ToArray()
                : page is FlyoutPage flyoutPage && flyoutPage.Detail != null ? new[] { flyoutPage.Detail }
                : new Page[0];
            foreach (var child in inner.Where(p => !listed.Contains(p)).SelectMany(p => ArrivingPages(p, listed)))
            {
                yield return child;
            }
        }
    }
}
