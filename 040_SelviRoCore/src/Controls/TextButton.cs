using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Button drawn as text only.
    /// </summary>
    public class TextButton : Button
    {
    }
}
