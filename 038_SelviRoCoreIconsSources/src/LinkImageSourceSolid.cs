/*
 * Gray icon source that draws the LinkSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class LinkImageSourceSolid : FontImageSourceBase
{
    public LinkImageSourceSolid()
        : base(CustomIcons.LinkSharpLight)
    {

    }

}
