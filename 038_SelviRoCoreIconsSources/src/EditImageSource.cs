/*
 * Gray icon source that draws the Edit glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class EditImageSource : FontImageSourceBase
{
    public EditImageSource()
        : base(CustomIcons.Edit)
    {

    }

}
