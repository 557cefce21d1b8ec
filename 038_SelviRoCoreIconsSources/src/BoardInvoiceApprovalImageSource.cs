/*
 * Gray icon source that draws the BoardInvoiceMenu glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class BoardInvoiceApprovalImageSource : FontImageSourceBase
{
    public BoardInvoiceApprovalImageSource()
        : base(CustomIcons.BoardInvoiceMenu)
    {

    }
}
