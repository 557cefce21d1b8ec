/*
 * Gray icon source that draws the ImagesSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class PhotosImageSource : FontImageSourceBase
{
    public PhotosImageSource()
        : base(CustomIcons.ImagesSharpLight)
    {
    }
}
