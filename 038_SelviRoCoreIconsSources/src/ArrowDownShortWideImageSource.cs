/*
 * Gray icon source that draws the SortAscending glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class ArrowDownShortWideImageSource : FontImageSourceBase
{
    public ArrowDownShortWideImageSource()
        : base(CustomIcons.SortAscending)
    {

    }
}
