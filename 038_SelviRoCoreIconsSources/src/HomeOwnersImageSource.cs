/*
 * Gray icon source that draws the HomeownerListMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class HomeOwnersImageSource : FontImageSourceBase
{
    public HomeOwnersImageSource()
        : base(CustomIcons.HomeownerListMenu)
    {

    }

}
