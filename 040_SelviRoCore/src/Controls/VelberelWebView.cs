using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Web view of the app's pages; JavaScript is on.
    /// </summary>
    public class VelberelWebView : WebView
    {
    }
}
