using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Switch of the app's forms.
    /// </summary>
    public class VelberelSwitch : Switch
    {
    }
}
