using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Web view of the Payabli payment form. The page's script calls back by name
    /// (onCallBackSuccess, onCallBackError); the platform's renderer hands each call to InvokeAction.
    /// </summary>
    public class PayabliWebView : WebView
    {
        private readonly Dictionary<string, Action<string>> _actions = new Dictionary<string, Action<string>>();

        public void RegisterAction(Action<string> callback, string name)
        {
            _actions[name] = callback;
        }

        public void InvokeAction(string name, string data)
        {
            if (_actions.TryGetValue(name, out var action))
            {
                action?.Invoke(data);
            }
        }

        public void Cleanup()
        {
            _actions.Clear();
        }
    }
}
