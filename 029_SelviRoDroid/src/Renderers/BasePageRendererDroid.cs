/*
 * Routes taps on the back arrow of a navigation page's toolbar through page-level logic instead of
 * always popping. The renderer uses reflection to read the base renderer's non-public `_toolbar`
 * field. It registers itself as that toolbar's navigation click listener, so each tap reaches
 * OnClick. The listener is detached and re-attached after every layout and configuration change,
 * and detached once more on dispose.
 */
using System;
using System.Reflection;
using Android.Content;
using Android.Views;
using SelviRo.Core.Views;
using SelviRo.Droid.Renderers;
using Xamarin.Forms.Platform.Android.AppCompat;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace SelviRo.Droid.Renderers
{
    public class BasePageRendererDroid : NavigationPageRenderer, View.IOnClickListener
    {
        /// <summary>
        /// Static, so every new renderer overwrites it from its constructor. It stays null if no
        /// such field exists, and then GetToolbarInstance attaches nothing.
        /// </summary>
        static FieldInfo ToolbarFieldInfo;
        bool _disposed;
        Toolbar _toolbar;

        public BasePageRendererDroid(Context context) : base(context)
        {
            AnimationNavigationRenderer();
        }

        public void OnClick(View v)
        {
            // A null current page or any page not deriving from PageBase simply pops.
            if (!(Element.CurrentPage is PageBase page))
            {
                Element.PopAsync();
                return;
            }

            if (page.NeedOverrideSoftBackButton)
            {
                page.OnSoftBackButtonPressed();
                return;
            }

            Element.PopAsync();
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            // Re-reads the field after each layout so the listener sits on whichever toolbar the
            // base holds now.
            UpdateToolbarInstance();
        }

        protected override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            UpdateToolbarInstance();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                // Set before cleanup so a second Dispose(true) skips the detach.
                _disposed = true;
                RemoveToolbarInstance();
            }

            base.Dispose(disposing);
        }

        static void AnimationNavigationRenderer()
        {
            ToolbarFieldInfo = typeof(NavigationPageRenderer).GetField("_toolbar", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        void UpdateToolbarInstance()
        {
            // Detaching first clears the listener from a previous toolbar instance before the
            // field is read again.
            RemoveToolbarInstance();
            GetToolbarInstance();
        }

        void GetToolbarInstance()
        {
            try
            {
                if (ToolbarFieldInfo != null)
                {
                    _toolbar = (Toolbar)ToolbarFieldInfo.GetValue(this);
                    _toolbar.SetNavigationOnClickListener(this);
                }
            }
            catch (Exception)
            {
            }
        }

        void RemoveToolbarInstance()
        {
            if (_toolbar == null)
                return;
            _toolbar.SetNavigationOnClickListener(null);
            _toolbar = null;
        }
    }
}
