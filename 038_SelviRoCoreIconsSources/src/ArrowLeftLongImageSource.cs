/*
 * Gray icon source that draws the ArrowLeftLongLight glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ArrowLeftLongImageSource : FontImageSourceBase
{
    public ArrowLeftLongImageSource()
        : base(CustomIcons.ArrowLeftLongLight)
    {
    }
}
