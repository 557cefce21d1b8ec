/*
 * Gray icon source that draws the DownloadSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class DownloadImageSource : FontImageSourceBase
{
    public DownloadImageSource()
        : base(CustomIcons.DownloadSharpLight)
    {

    }

}
