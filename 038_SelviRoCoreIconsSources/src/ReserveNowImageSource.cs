/*
 * Gray icon source that draws the CalendarPlus glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ReserveNowImageSource : FontImageSourceBase
{
    public ReserveNowImageSource()
        : base(CustomIcons.CalendarPlus)
    {

    }

}
