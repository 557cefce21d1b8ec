/*
 * Gray icon source that draws the ViolationMenu glyph; ImageSources.Violations returns one.
 */
namespace SelviRo.Core.Icons.Sources;

public class ViolationsImageSource : FontImageSourceBase
{
    public ViolationsImageSource()
        : base(CustomIcons.ViolationMenu)
    {

    }

}
