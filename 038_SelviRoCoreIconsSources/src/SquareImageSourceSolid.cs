/*
 * Gray icon source that draws the SquareSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class SquareImageSourceSolid : FontImageSourceBase
{
    public SquareImageSourceSolid()
        : base(CustomIcons.SquareSharpLight)
    {

    }

}
