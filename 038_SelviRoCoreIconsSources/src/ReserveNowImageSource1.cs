/*
 * Gray icon source for CalendarMenu, the same glyph as CalendarImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class ReserveNowImageSource1 : FontImageSourceBase
{
    public ReserveNowImageSource1()
        : base(CustomIcons.CalendarMenu)
    {

    }

}
