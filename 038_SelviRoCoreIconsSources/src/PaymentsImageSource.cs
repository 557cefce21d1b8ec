/*
 * Gray icon source that draws the PaymentsMenu glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class PaymentsImageSource : FontImageSourceBase
{
    public PaymentsImageSource()
        : base(CustomIcons.PaymentsMenu)
    {
    }
}
