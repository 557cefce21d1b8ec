/*
 * Gray icon source that draws the AngleUpLight glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class AngleUpImageSource : FontImageSourceBase
{
    public AngleUpImageSource()
        : base(CustomIcons.AngleUpLight)
    {

    }
}
