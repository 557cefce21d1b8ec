/*
 * Gray icon source that draws the DollarSignSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class DollarSignImageSourceSolid : FontImageSourceBase
{
    public DollarSignImageSourceSolid()
        : base(CustomIcons.DollarSignSharpLight)
    {

    }

}
