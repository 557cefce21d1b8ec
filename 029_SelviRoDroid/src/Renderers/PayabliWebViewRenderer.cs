/*
 * Lets page JavaScript in a PayabliWebView report results to the app. After each page load,
 * JavascriptWebViewClient defines onCallBackSuccess and onCallBackError, and each one passes its
 * own name and the JSON-stringified data to payabliJsBridge.InvokeAction. The bridge forwards both
 * strings to the Forms element.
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
    public class PayabliWebViewRenderer : WebViewRenderer
    {
        private const string JavaScript =
            "function onCallBackSuccess(data){payabliJsBridge.InvokeAction('onCallBackSuccess',JSON.stringify(data));} function onCallBackError(data){payabliJsBridge.InvokeAction('onCallBackError',JSON.stringify(data));}";

        public PayabliWebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // The bridge name is unregistered, then Cleanup runs through a PayabliWebView
                // cast, which throws for any other element type.
                Control.RemoveJavascriptInterface("payabliJsBridge");
                ((PayabliWebView)Element).Cleanup();
            }

            if (e.NewElement != null)
            {
                Control.SetWebViewClient(new JavascriptWebViewClient($"javascript: {JavaScript}"));
                Control.AddJavascriptInterface(new PayabliJsBridge(this), "payabliJsBridge");
            }
        }
    }

    public class PayabliJsBridge : Java.Lang.Object
    {
        /// <summary>
        /// A weak reference, so the WebView holding the bridge does not keep the renderer alive; if
        /// the renderer is gone, calls are dropped.
        /// </summary>
        private readonly WeakReference<PayabliWebViewRenderer> _hybridWebViewMainRenderer;

        public PayabliJsBridge(PayabliWebViewRenderer hybridRenderer)
        {
            _hybridWebViewMainRenderer = new WeakReference<PayabliWebViewRenderer>(hybridRenderer);
        }

        [JavascriptInterface]
        [Export]
        public void InvokeAction(string name, string data)
        {
            // name tells the element which callback fired, 'onCallBackSuccess' or
            // 'onCallBackError', exactly as the injected script passes it.
            if (_hybridWebViewMainRenderer != null &&
            _hybridWebViewMainRenderer.TryGetTarget(out var hybridRenderer))
            {
                ((PayabliWebView)hybridRenderer.Element).InvokeAction(name, data);
            }
        }
    }
}
