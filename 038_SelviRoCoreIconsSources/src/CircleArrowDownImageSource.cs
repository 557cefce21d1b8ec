/*
 * Gray icon source that draws the CircleArrowDownLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleArrowDownImageSource : FontImageSourceBase
{
    public CircleArrowDownImageSource()
        : base(CustomIcons.CircleArrowDownLight)
    {

    }
}
