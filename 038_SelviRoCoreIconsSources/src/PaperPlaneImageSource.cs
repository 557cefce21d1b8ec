/*
 * Gray icon source that draws the Send glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class PaperPlaneImageSource : FontImageSourceBase
{
    public PaperPlaneImageSource()
        : base(CustomIcons.Send)
    {

    }

}
