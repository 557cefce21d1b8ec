/*
 * Gray icon source that draws the CircleExclamationRegular glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleExclamationImageSource : FontImageSourceBase
{
    public CircleExclamationImageSource()
        : base(CustomIcons.CircleExclamationRegular)
    {

    }

}
