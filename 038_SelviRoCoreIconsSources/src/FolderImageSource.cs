/*
 * Gray icon source that draws the DocumentsFolder glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class FolderImageSource : FontImageSourceBase
{
    public FolderImageSource()
        : base(CustomIcons.DocumentsFolder)
    {

    }
}
