/*
 * Gray icon source that draws the Filter glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class BarsFilterImageSource : FontImageSourceBase
{
    public BarsFilterImageSource()
        : base(CustomIcons.Filter)
    {

    }
}
