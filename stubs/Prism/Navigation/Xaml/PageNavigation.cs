// Stand-in for Prism's page-attached navigation: each page carries the navigation service bound to it.
using Xamarin.Forms;

namespace Prism.Navigation.Xaml
{
    public static class PageNavigation
    {
        public static readonly BindableProperty NavigationServiceProperty =
            BindableProperty.CreateAttached("NavigationService", typeof(INavigationService), typeof(PageNavigation), null);

        /// <summary>The navigation service that navigates from page (its view model's service), or null.</summary>
        public static INavigationService GetNavigationService(Page page) => (INavigationService)page.GetValue(NavigationServiceProperty);

        public static void SetNavigationService(Page page, INavigationService value) => page.SetValue(NavigationServiceProperty, value);
    }
}
