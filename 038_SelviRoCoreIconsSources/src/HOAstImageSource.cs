/*
 * Gray icon source that draws the CheckToSlotLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class HOAstImageSource : FontImageSourceBase
{
    public HOAstImageSource()
        : base(CustomIcons.CheckToSlotLight)
    {
    }
}
