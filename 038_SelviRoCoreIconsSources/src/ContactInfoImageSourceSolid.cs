/*
 * Gray icon source that draws the PaperPlaneSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class ContactInfoImageSourceSolid : FontImageSourceBase
{
    public ContactInfoImageSourceSolid()
        : base(CustomIcons.PaperPlaneSharpLight)
    {

    }
}
