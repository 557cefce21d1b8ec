/*
 * Gray icon source that draws the DirectoryMenu glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class DirectoryImageSource : FontImageSourceBase
{
    public DirectoryImageSource()
        : base(CustomIcons.DirectoryMenu)
    {
    }
}
