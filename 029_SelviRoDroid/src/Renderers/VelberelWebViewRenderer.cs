/*
 * Hosts a Forms WebView with JavaScript enabled and multiple windows disabled, and keeps parent
 * views from intercepting its touches. TLS certificate errors go through a host check against
 * AppConfig.WhitelistedDomains: for a listed host the handler is cancelled, and any other host
 * falls through to the base WebViewClient.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Net.Http;
using Android.Webkit;
using SelviRo.Core;
using SelviRo.Core.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SelviRo.Droid.Renderers
{
    public class VelberelWebViewRenderer : WebViewRenderer
    {
        public VelberelWebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(
            ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.Settings.SetSupportMultipleWindows(false);
                Control.Settings.JavaScriptEnabled = true;
                Control.SetWebViewClient(new VelberelWebViewClient());
            }
        }

        public override bool DispatchTouchEvent(Android.Views.MotionEvent e)
        {
            // This is requested on every dispatched event, so a scrolling parent does not take
            // over gestures on the page.
            Parent?.RequestDisallowInterceptTouchEvent(true);
            return base.DispatchTouchEvent(e);
        }

        private class VelberelWebViewClient : WebViewClient
        {
            public override void OnReceivedSslError(
                Android.Webkit.WebView view,
                SslErrorHandler handler,
                SslError error)
            {
                if (!IsIt.NullOrEmpty(error)
                    && !IsIt.NullOrEmpty(error.Url)
                    && IsWhitelistedHost(error.Url))
                {
                    handler.Cancel();
                }
                else
                {
                    base.OnReceivedSslError(view, handler, error);
                }
            }

            private static bool IsWhitelistedHost(string url)
            {
                // A URL that does not parse as absolute, or that has no host, never counts as
                // listed.
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.Host))
                {
                    return false;
                }

                var host = uri.Host.ToLowerInvariant();
                return AppConfig.WhitelistedDomains.Any(domain =>
                {
                    if (IsIt.NullOrEmpty(domain))
                    {
                        return false;
                    }

                    // An entry may be a full URL, in which case only its Host is used, or a bare
                    // domain. For example, ".Example.com" is not an absolute URI, so it is kept as
                    // written and becomes "example.com" on the next line.
                    var allowed = Uri.TryCreate(domain, UriKind.Absolute, out var domainUri) && !string.IsNullOrEmpty(domainUri.Host)
                        ? domainUri.Host
                        : domain;
                    allowed = allowed.Trim().TrimStart('.').ToLowerInvariant();
                    // Matches the host itself or any subdomain. For "example.com", the hosts
                    // "example.com" and "pay.example.com" match but "badexample.com" does not,
                    // because the suffix must begin with a dot.
                    return allowed.Length > 0 && (host == allowed || host.EndsWith("." + allowed));
                });
            }
        }
    }
}
