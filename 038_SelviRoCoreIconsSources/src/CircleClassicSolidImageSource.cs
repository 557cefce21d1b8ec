/*
 * Gray icon source for CircleLight, the same glyph as CircleImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleClassicSolidImageSource : FontImageSourceBase
{
    public CircleClassicSolidImageSource()
        : base(CustomIcons.CircleLight)
    {

    }
}
