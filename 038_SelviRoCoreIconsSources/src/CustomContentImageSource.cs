/*
 * Gray icon source that draws the CustomContentMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class CustomContentImageSource : FontImageSourceBase
{
    public CustomContentImageSource()
        : base(CustomIcons.CustomContentMenu)
    {

    }

}
