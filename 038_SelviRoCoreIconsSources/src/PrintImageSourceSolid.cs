/*
 * Gray icon source that draws the PrintSharpLight glyph from CustomIcons.
 */
namespace SelviRo.Core.Icons.Sources;

public class PrintImageSourceSolid : FontImageSourceBase
{
    public PrintImageSourceSolid()
        : base(CustomIcons.PrintSharpLight)
    {

    }

}
