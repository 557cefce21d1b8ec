/*
 * Lets page JavaScript in a RevoPayWebView call back into the app. After each page load, a client
 * defines saveRevopayDetail, which JSON-stringifies its argument and calls jsBridge.InvokeAction.
 * The bridge passes that string to the Forms element, and the renderer swaps the client and bridge
 * when its element changes.
 */
using System;
using Android.Content;
using Android.Webkit;
using SelviRo.Core.Controls;
using Java.Interop;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SelviRo.Droid.Renderers
{
    public class HybridWebViewRenderer : WebViewRenderer
    {
        private const string JavaScriptFunction = "function saveRevopayDetail(data){jsBridge.InvokeAction(JSON.stringify(data));}";

        public HybridWebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            // On detach, the bridge name is removed from the native WebView and Cleanup is called
            // through a RevoPayWebView cast, which throws for any other element type.
            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
                ((RevoPayWebView)Element).Cleanup();
            }

            if (e.NewElement != null)
            {
                Control.SetWebViewClient(new JavascriptWebViewClient($"javascript: {JavaScriptFunction}"));
                Control.AddJavascriptInterface(new JsBridge(this), "jsBridge");
            }
        }
    }

    public class JavascriptWebViewClient : WebViewClient
    {
        private readonly string _javascript;

        public JavascriptWebViewClient(string javascript)
        {
            _javascript = javascript;
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // Runs after every page load, so the function is defined again on each navigation; the
            // null callback ignores the script's result.
            view.EvaluateJavascript(_javascript, null);
        }
    }

    public class JsBridge : Java.Lang.Object
    {
        /// <summary>
        /// The reference is weak, so a bridge still held by the WebView does not keep the renderer
        /// alive; once the renderer is collected, InvokeAction does nothing.
        /// </summary>
        private readonly WeakReference<HybridWebViewRenderer> _hybridWebViewMainRenderer;

        public JsBridge(HybridWebViewRenderer hybridRenderer)
        {
            _hybridWebViewMainRenderer = new WeakReference<HybridWebViewRenderer>(hybridRenderer);
        }

        [JavascriptInterface]
        [Export]
        public void InvokeAction(string data)
        {
            if (_hybridWebViewMainRenderer != null &&
            _hybridWebViewMainRenderer.TryGetTarget(out var hybridRenderer))
            {
                ((RevoPayWebView)hybridRenderer.Element).InvokeAction(data);
            }
        }
    }
}
