/*
 * Gray icon source that draws the PhoneFlipSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class PhoneFlipImageSourceSolid : FontImageSourceBase
{
    public PhoneFlipImageSourceSolid()
        : base(CustomIcons.PhoneFlipSharpLight)
    {

    }
}
