/*
 * Gray icon source for DocumentsMenu, a glyph that FileImageSource also uses.
 */
namespace SelviRo.Core.Icons.Sources;

public class DocumentsImageSource : FontImageSourceBase
{
    public DocumentsImageSource()
        : base(CustomIcons.DocumentsMenu)
    {

    }

}
