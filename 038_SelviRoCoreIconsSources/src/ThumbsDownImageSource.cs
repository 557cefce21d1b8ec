/*
 * Gray icon source that draws the ThumbsDown glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ThumbsDownImageSource : FontImageSourceBase
{
    public ThumbsDownImageSource()
        : base(CustomIcons.ThumbsDown)
    {

    }
}
