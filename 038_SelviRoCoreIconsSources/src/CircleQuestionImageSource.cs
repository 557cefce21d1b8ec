/*
 * Gray icon source that draws the CircleQuestionSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class CircleQuestionImageSource : FontImageSourceBase
{
    public CircleQuestionImageSource()
        : base(CustomIcons.CircleQuestionSharpLight)
    {

    }
}
