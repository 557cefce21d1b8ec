/*
 * Gray icon source that draws the Back glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ChevronLeftImageSource : FontImageSourceBase
{
    public ChevronLeftImageSource()
        : base(CustomIcons.Back)
    {

    }
}
