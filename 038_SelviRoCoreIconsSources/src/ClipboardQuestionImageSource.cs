/*
 * Gray icon source that draws the FaqMenu glyph in the custom font.
 */
namespace SelviRo.Core.Icons.Sources;

public class ClipboardQuestionImageSource : FontImageSourceBase
{
    public ClipboardQuestionImageSource()
        : base(CustomIcons.FaqMenu)
    {

    }

}
