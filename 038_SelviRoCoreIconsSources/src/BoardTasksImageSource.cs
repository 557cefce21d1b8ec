/*
 * Gray icon source that draws the BoardTasksMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class BoardTasksImageSource : FontImageSourceBase
{
    public BoardTasksImageSource()
        : base(CustomIcons.BoardTasksMenu)
    {

    }
}
