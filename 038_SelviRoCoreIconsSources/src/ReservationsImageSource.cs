/*
 * Gray icon source that draws the RegularTicketClock glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class ReservationsImageSource : FontImageSourceBase
{
    public ReservationsImageSource()
        : base(CustomIcons.RegularTicketClock)
    {

    }

}
