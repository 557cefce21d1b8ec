/*
 * Gray icon source that draws the SortDescending glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class ArrowUpShortWideImageSource : FontImageSourceBase
{
    public ArrowUpShortWideImageSource()
        : base(CustomIcons.SortDescending)
    {

    }
}
