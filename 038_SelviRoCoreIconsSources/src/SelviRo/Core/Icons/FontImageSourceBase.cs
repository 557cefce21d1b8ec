/*
 * Base icon source: starts gray, uses the custom font unless another is given, and shows the
 * glyph.
 */
using Xamarin.Forms;

namespace SelviRo.Core.Icons;

public abstract class FontImageSourceBase : FontImageSource
{
    protected FontImageSourceBase(string glyph, string fontFamily = Constants.FONT_Custom)
    {
        Color = Color.Gray;
        FontFamily = fontFamily;
        Glyph = glyph;
    }
}
