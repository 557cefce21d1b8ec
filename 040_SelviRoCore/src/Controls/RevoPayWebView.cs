using System;
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Web view of the RevoPay card form. The page's script posts the saved card through the
    /// platform's renderer to InvokeAction.
    /// </summary>
    public class RevoPayWebView : WebView
    {
        private Action<string> _action;

        public void RegisterAction(Action<string> callback)
        {
            _action = callback;
        }

        public void InvokeAction(string data)
        {
            _action?.Invoke(data);
        }

        public void Cleanup()
        {
            _action = null;
        }
    }
}
