/*
 * Gray icon source for CircleLight, the same glyph as CircleClassicSolidImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleImageSource : FontImageSourceBase
{
    public CircleImageSource()
        : base(CustomIcons.CircleLight)
    {

    }
}
