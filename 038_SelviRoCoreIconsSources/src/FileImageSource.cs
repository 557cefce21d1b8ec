/*
 * Gray icon source for DocumentsMenu, the same glyph as DocumentsImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class FileImageSource : FontImageSourceBase
{
    public FileImageSource()
        : base(CustomIcons.DocumentsMenu)
    {
    }
}
