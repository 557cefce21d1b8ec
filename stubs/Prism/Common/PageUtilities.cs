// Stand-in for Prism's Prism.Common helpers: finding pages in the Xamarin.Forms page tree, calling the navigation
// callbacks on a page and its view model, and splitting navigation URIs.
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Common
{
    public static class PageUtilities
    {
        /// <summary>The page the user sees under page: down through NavigationPage, TabbedPage and flyout (or master-detail) detail.</summary>
        public static Page GetVisiblePage(Page page)
        {
            switch (page)
            {
                case NavigationPage navigationPage when navigationPage.CurrentPage != null:
                    return GetVisiblePage(navigationPage.CurrentPage);
                case TabbedPage tabbedPage when tabbedPage.CurrentPage != null:
                    return GetVisiblePage(tabbedPage.CurrentPage);
                case FlyoutPage flyoutPage when flyoutPage.Detail != null:
                    return GetVisiblePage(flyoutPage.Detail);
                default:
                    return page;
            }
        }

        /// <summary>The page the user sees in the app: the top modal page, else the main page, followed down.</summary>
        public static Page GetVisiblePage(Application application)
        {
            var modalStack = application.MainPage?.Navigation.ModalStack;
            var top = modalStack != null && modalStack.Count > 0 ? modalStack[modalStack.Count - 1] : application.MainPage;
            return top == null ? null : GetVisiblePage(top);
        }

        /// <summary>The NavigationPage whose stack holds page (directly or through a tab), or null.</summary>
        public static NavigationPage GetNavigationPage(Page page)
        {
            for (Element element = page?.Parent; element is Page; element = element.Parent)
            {
                if (element is NavigationPage navigationPage)
                {
                    return navigationPage;
                }
            }

            return null;
        }

        /// <summary>Calls action on the page and on its BindingContext, each at most once per seen set.</summary>
        public static void InvokeViewAndViewModelAction<T>(object view, Action<T> action, HashSet<object> seen = null) where T : class
        {
            seen = seen ?? new HashSet<object>();
            if (view != null && seen.Add(view) && view is T viewTarget)
            {
                action(viewTarget);
            }

            var viewModel = (view as BindableObject)?.BindingContext;
            if (viewModel != null && seen.Add(viewModel) && viewModel is T viewModelTarget)
            {
                action(viewModelTarget);
            }
        }

        /// <summary>page and every page it holds (stack pages, tabs, flyout parts), the outer ones last.</summary>
        public static IEnumerable<Page> GetPageTree(Page page)
        {
            IEnumerable<Page> inner;
            switch (page)
            {
                case NavigationPage navigationPage:
                    inner = navigationPage.Navigation.NavigationStack.Reverse();
                    break;
                case TabbedPage tabbedPage:
                    inner = tabbedPage.Children;
                    break;
                case FlyoutPage flyoutPage:
                    inner = new[] { flyoutPage.Detail, flyoutPage.Flyout };
                    break;
                default:
                    inner = Enumerable.Empty<Page>();
                    break;
            }

            return inner.Where(p => p != null).ToList().SelectMany(GetPageTree).Concat(new[] { page });
        }

        /// <summary>Calls Destroy on every page and view model in the removed pages' trees.</summary>
        public static void DestroyPages(IEnumerable<Page> removed)
        {
            var seen = new HashSet<object>();
            foreach (var page in removed.Where(p => p != null).SelectMany(GetPageTree).ToList())
            {
                InvokeViewAndViewModelAction<IDestructible>(page, d => d.Destroy(), seen);
            }
        }
    }

    /// <summary>One page name of a navigation URI with its query parameters.</summary>
    public sealed class UriSegment
    {
        public string Name { get; set; }

        public NavigationParameters Query { get; } = new NavigationParameters();
    }

    public static class UriParsingHelper
    {
        /// <summary>
        /// Splits "/../A?x=1/B" into its page segments. absolute is true for a leading "/"; backSteps counts the leading
        /// "../" of a relative URI.
        /// </summary>
        public static List<UriSegment> Parse(string uri, out bool absolute, out int backSteps)
        {
            uri = (uri ?? string.Empty).Trim();
            absolute = uri.StartsWith("/", StringComparison.Ordinal);
            backSteps = 0;
            var segments = new List<UriSegment>();
            foreach (var part in uri.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part == ".." && segments.Count == 0)
                {
                    if (!absolute)
                    {
                        backSteps++;
                    }

                    continue;
                }

                var queryStart = part.IndexOf('?');
                var segment = new UriSegment { Name = queryStart < 0 ? part : part.Substring(0, queryStart) };
                if (queryStart >= 0)
                {
                    foreach (var pair in part.Substring(queryStart + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var equals = pair.IndexOf('=');
                        var key = Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals));
                        segment.Query.Add(key, equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1)));
                    }
                }

                segments.Add(segment);
            }

            return segments;
        }
    }
}
