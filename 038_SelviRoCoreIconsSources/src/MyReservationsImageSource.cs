/*
 * Gray icon source that draws the MyReservationsMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class MyReservationsImageSource : FontImageSourceBase
{
    public MyReservationsImageSource()
        : base(CustomIcons.MyReservationsMenu)
    {

    }
}
