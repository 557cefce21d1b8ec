/*
 * Gray icon source that draws the AccMenu glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class AccReviewImageSource : FontImageSourceBase
{
    public AccReviewImageSource()
        : base(CustomIcons.AccMenu)
    {

    }
}
