/*
 * Gray icon source for ContactUsMenu, the same glyph as ContactUsImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class PhoneImageSource : FontImageSourceBase
{
    public PhoneImageSource()
        : base(CustomIcons.ContactUsMenu)
    {

    }
}
