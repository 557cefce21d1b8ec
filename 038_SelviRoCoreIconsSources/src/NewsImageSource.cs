/*
 * Gray icon source that draws the NewsMenu glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class NewsImageSource : FontImageSourceBase
{
    public NewsImageSource()
        : base(CustomIcons.NewsMenu)
    {
    }
}
