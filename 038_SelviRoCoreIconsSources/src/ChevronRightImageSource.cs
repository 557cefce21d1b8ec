/*
 * Gray icon source that draws the Next glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ChevronRightImageSource : FontImageSourceBase
{
    public ChevronRightImageSource()
        : base(CustomIcons.Next)
    {

    }
}
