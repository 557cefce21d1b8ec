/*
 * Gray icon source that draws the BoardAccountsReceivablesMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class BoardAccountsReceivableImageSource : FontImageSourceBase
{
    public BoardAccountsReceivableImageSource()
        : base(CustomIcons.BoardAccountsReceivablesMenu)
    {

    }
}
