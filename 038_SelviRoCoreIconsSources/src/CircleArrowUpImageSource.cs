/*
 * Gray icon source that draws the CircleArrowUpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleArrowUpImageSource : FontImageSourceBase
{
    public CircleArrowUpImageSource()
        : base(CustomIcons.CircleArrowUpLight)
    {

    }
}
