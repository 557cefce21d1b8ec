/*
 * Gray icon source for the MessageCenter glyph (U+E064), not MessageCenterMenu.
 */
namespace SelviRo.Core.Icons.Sources;

public class MicroPhoneImageSource : FontImageSourceBase
{
    public MicroPhoneImageSource()
        : base(CustomIcons.MessageCenter)
    {
    }
}
