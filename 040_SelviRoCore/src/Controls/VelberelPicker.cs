using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Picker of the app's forms.
    /// </summary>
    public class VelberelPicker : Picker
    {
    }
}
