/*
 * Gray icon source that draws the CircleUserLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleUserImageSourceSolid : FontImageSourceBase
{
    public CircleUserImageSourceSolid()
        : base(CustomIcons.CircleUserLight)
    {

    }
}
