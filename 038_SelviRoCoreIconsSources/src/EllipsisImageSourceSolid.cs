/*
 * Gray icon source that draws the EllipsisLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class EllipsisImageSourceSolid : FontImageSourceBase
{
    public EllipsisImageSourceSolid()
        : base(CustomIcons.EllipsisLight)
    {

    }

}
