/*
 * Gray icon source that draws the Paperclip glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class PaperclipImageSource : FontImageSourceBase
{
    public PaperclipImageSource()
        : base(CustomIcons.Paperclip)
    {

    }

}
