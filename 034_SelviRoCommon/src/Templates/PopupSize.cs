using Xamarin.Forms;

namespace SelviRo.Common.Templates
{
    /// <summary>
    /// Sizes of the app's popups.
    /// </summary>
    public static class PopupSize
    {
        public static Size Small => new Size(320, 280);
    }
}
