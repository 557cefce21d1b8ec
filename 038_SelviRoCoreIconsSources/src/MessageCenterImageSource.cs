/*
 * Gray icon source for MessageCenterMenu (U+E00B), not the MessageCenter glyph.
 */
namespace SelviRo.Core.Icons.Sources;

public class MessageCenterImageSource : FontImageSourceBase
{
    public MessageCenterImageSource()
        : base(CustomIcons.MessageCenterMenu)
    {

    }
}
