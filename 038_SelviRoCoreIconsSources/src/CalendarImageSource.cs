/*
 * Gray icon source for CalendarMenu, the same glyph as ReserveNowImageSource1.
 */
namespace SelviRo.Core.Icons.Sources;

public class CalendarImageSource : FontImageSourceBase
{
    public CalendarImageSource()
        : base(CustomIcons.CalendarMenu)
    {

    }

}
