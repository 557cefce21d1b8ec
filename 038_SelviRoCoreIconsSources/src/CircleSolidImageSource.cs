/*
 * Gray icon source that draws the Bullet glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleSolidImageSource : FontImageSourceBase
{
    public CircleSolidImageSource()
        : base(CustomIcons.Bullet)
    {

    }

}
