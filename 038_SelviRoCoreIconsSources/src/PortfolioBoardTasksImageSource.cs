/*
 * Gray icon source that draws the BoardActionItemsMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class PortfolioBoardTasksImageSource : FontImageSourceBase
{
    public PortfolioBoardTasksImageSource()
        : base(CustomIcons.BoardActionItemsMenu)
    {

    }
}
