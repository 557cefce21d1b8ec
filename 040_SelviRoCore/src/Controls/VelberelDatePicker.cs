using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Date picker of the app's pages.
    /// </summary>
    public class VelberelDatePicker : DatePicker
    {
    }
}
