/*
 * Gray icon source for the AboutAppMenu glyph, which CircleInfoImageSource also uses.
 */
namespace SelviRo.Core.Icons.Sources;

public class AboutImageSource : FontImageSourceBase
{
    public AboutImageSource()
        : base(CustomIcons.AboutAppMenu)
    {

    }
}
