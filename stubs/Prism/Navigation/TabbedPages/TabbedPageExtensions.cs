// Stand-in for Prism's TabbedPage navigation helpers: selecting a tab by page name and telling the tabs' view models
// (IActiveAware) which tab is selected.
using System.Linq;
using Prism.Common;
using Xamarin.Forms;

namespace Prism.Navigation.TabbedPages
{
    public static class TabbedPageExtensions
    {
        /// <summary>A tab's own page: the first page of its NavigationPage, or the tab itself.</summary>
        public static Page GetTabRootPage(Page tab) =>
            tab is NavigationPage navigationPage ? navigationPage.Navigation.NavigationStack.FirstOrDefault() ?? navigationPage : tab;

        /// <summary>Selects the tab whose own page is registered under name; false when no tab matches.</summary>
        public static bool SelectTab(this TabbedPage tabbedPage, string name)
        {
            var tab = tabbedPage.Children.FirstOrDefault(child => GetTabRootPage(child).GetType().Name == name);
            if (tab == null)
            {
                return false;
            }

            tabbedPage.CurrentPage = tab;
            return true;
        }

        /// <summary>
        /// Sets IsActive on the selected tab's page and view model now, and from then on moves it (false for the tab left,
        /// true for the tab selected) whenever the selection changes.
        /// </summary>
        public static void TrackActiveTab(this TabbedPage tabbedPage)
        {
            var current = tabbedPage.CurrentPage;
            SetActive(current, true);
            tabbedPage.CurrentPageChanged += (sender, args) =>
            {
                if (tabbedPage.CurrentPage == current)
                {
                    return;
                }

                SetActive(current, false);
                current = tabbedPage.CurrentPage;
                SetActive(current, true);
            };
        }

        private static void SetActive(Page tab, bool isActive)
        {
            if (tab != null)
            {
                PageUtilities.InvokeViewAndViewModelAction<IActiveAware>(GetTabRootPage(tab), aware => aware.IsActive = isActive);
            }
        }
    }
}
