using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Multi-line text input of the app's forms.
    /// </summary>
    public class VelberelEditor : Editor
    {
    }
}
