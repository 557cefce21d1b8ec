/*
 * Gray icon source that draws the ContactInfoMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class ContactInfoImageSource : FontImageSourceBase
{
    public ContactInfoImageSource()
        : base(CustomIcons.ContactInfoMenu)
    {

    }
}
