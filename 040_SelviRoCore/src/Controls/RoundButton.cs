using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Rounded button.
    /// </summary>
    public class RoundButton : Button
    {
    }
}
