/*
 * Renders a SelectableTabbedPage and takes over its bottom tab bar's selection callbacks. On first
 * attach it searches the renderer's children and grandchildren for BottomNavigationView instances
 * and registers itself for select and reselect. Selecting a tab while the current tab's stack ends
 * in a PhotosPage queues a pop of that page, then defers to the base selection logic. Reselecting
 * the active tab pops its stack to the root.
 */
using System;
using Android.Content;
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using SelviRo.Core.Views;
using SelviRo.Droid.Renderers;
using SelviRo.Photos.Views;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

namespace SelviRo.Droid.Renderers
{
    public class TabbedItemsPageRenderer : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer,
        BottomNavigationView.IOnNavigationItemReselectedListener,
        NavigationBarView.IOnItemReselectedListener,
        BottomNavigationView.IOnNavigationItemSelectedListener,
        NavigationBarView.IOnItemSelectedListener
    {
        SelectableTabbedPage _page;

        public TabbedItemsPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.TabbedPage> e)
        {
            base.OnElementChanged(e);
            // The cast throws if the element is not a SelectableTabbedPage; on detach the old
            // element is kept so later callbacks still have a page.
            if (e.NewElement != null)
                _page = (SelectableTabbedPage)e.NewElement;
            else
                _page = (SelectableTabbedPage)e.OldElement;

            // Only on first attachment, so listeners are not registered twice. The search goes
            // just two levels deep.
            if (e.OldElement == null && e.NewElement != null)
            {
                for (var i = 0; i <= ViewGroup.ChildCount - 1; i++)
                    if (ViewGroup.GetChildAt(i) is ViewGroup vg)
                        for (var j = 0; j <= vg.ChildCount - 1; j++)
                            if (vg.GetChildAt(j) is BottomNavigationView bottomNavigationView)
                            {
                                bottomNavigationView.SetOnNavigationItemReselectedListener(this);
                                bottomNavigationView.SetOnNavigationItemSelectedListener(this);
                            }
            }
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
            {
                // Read before base.OnNavigationItemSelected runs, so this is the stack that was
                // current when the tap arrived.
                var nav = _page.CurrentPage.Navigation.NavigationStack;

                // With stack [Root, PhotosPage] (count 2) the photos page is popped; with
                // [PhotosPage] alone (count 1) nothing is popped.
                if (nav != null && nav.Count > 1 &&
                    _page.CurrentPage.Navigation.NavigationStack[nav.Count - 1] is PhotosPage)
                {
                    var leftNavigation = _page.CurrentPage.Navigation;
                    // Queued on the main thread rather than awaited, so the tab switch below
                    // proceeds without waiting for the pop.
                    MainThread.BeginInvokeOnMainThread(async () =>
                        await leftNavigation.PopAsync());
                }
            }

            return base.OnNavigationItemSelected(item);
        }

        public async void OnNavigationItemReselected(IMenuItem p0)
        {
            // Tapping the already active tab returns that tab's stack to its root page.
            await _page.CurrentPage.Navigation.PopToRootAsync();
        }
    }
}
