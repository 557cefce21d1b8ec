using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Grid that moves up with the keyboard.
    /// </summary>
    public class VelberelKeyboardView : Grid
    {
    }
}
