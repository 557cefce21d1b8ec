using Xamarin.Forms;

namespace SelviRo.Core.Behaviors
{
    /// <summary>
    /// Colour of an entry's underline, drawn by the platform's renderer.
    /// </summary>
    public static class LineColorBehavior
    {
        public static readonly BindableProperty LineColorProperty = BindableProperty.CreateAttached(
            "LineColor", typeof(Color), typeof(LineColorBehavior), Color.Default);

        public static Color GetLineColor(BindableObject view) => (Color)view.GetValue(LineColorProperty);

        public static void SetLineColor(BindableObject view, Color value) => view.SetValue(LineColorProperty, value);
    }
}
