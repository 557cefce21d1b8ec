/*
 * Gray icon source that draws the ThumbsUp glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ThumbsUpImageSource : FontImageSourceBase
{
    public ThumbsUpImageSource()
        : base(CustomIcons.ThumbsUp)
    {

    }

}
