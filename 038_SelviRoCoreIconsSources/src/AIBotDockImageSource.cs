/*
 * Gray icon source drawing the Cephai glyph, as AIBotImageSource also does.
 */
namespace SelviRo.Core.Icons.Sources;

public class AIBotDockImageSource : FontImageSourceBase
{
    public AIBotDockImageSource()
        : base(CustomIcons.Cephai)
    {

    }
}
