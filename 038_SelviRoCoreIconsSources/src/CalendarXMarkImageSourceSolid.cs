/*
 * Gray icon source that draws the CalendarXmarkLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class CalendarXMarkImageSourceSolid : FontImageSourceBase
{
    public CalendarXMarkImageSourceSolid()
        : base(CustomIcons.CalendarXmarkLight)
    {

    }
}
