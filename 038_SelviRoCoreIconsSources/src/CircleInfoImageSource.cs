/*
 * Gray icon source for AboutAppMenu, the same glyph as AboutImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleInfoImageSource : FontImageSourceBase
{
    public CircleInfoImageSource() 
        : base(CustomIcons.AboutAppMenu)
    {

    }
}
