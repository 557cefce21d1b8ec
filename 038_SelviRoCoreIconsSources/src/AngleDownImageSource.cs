/*
 * Gray icon source that draws the AngleDownLight glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class AngleDownImageSource : FontImageSourceBase
{
    public AngleDownImageSource()
        : base(CustomIcons.AngleDownLight)
    {

    }
}
