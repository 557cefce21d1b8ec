/*
 * Gray icon source for ContactUsMenu, a glyph that PhoneImageSource also uses.
 */
namespace SelviRo.Core.Icons.Sources;

public class ContactUsImageSource : FontImageSourceBase
{
    public ContactUsImageSource()
        : base(CustomIcons.ContactUsMenu)
    {

    }
}
