/*
 * Gray icon source that draws the ContentHub glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ContentHubImageSource : FontImageSourceBase
{
    public ContentHubImageSource()
        : base(CustomIcons.ContentHub)
    {
    }
}
