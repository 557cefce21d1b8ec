/*
 * Gray icon source for the Swap glyph; ImageSources exposes it under two names.
 */
namespace SelviRo.Core.Icons.Sources;

public class SwapImageSource : FontImageSourceBase
{
    public SwapImageSource()
        : base(CustomIcons.Swap)
    {

    }
}
