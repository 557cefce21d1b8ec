/*
 * Gray icon source that draws the ReservationCalendarMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class ReservationCalendarImageSource : FontImageSourceBase
{
    public ReservationCalendarImageSource()
        : base(CustomIcons.ReservationCalendarMenu)
    {

    }

}
