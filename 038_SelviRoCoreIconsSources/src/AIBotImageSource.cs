/*
 * Gray icon source drawing the Cephai glyph; ImageSources.AIBot returns a new one.
 */
namespace SelviRo.Core.Icons.Sources;

public class AIBotImageSource : FontImageSourceBase
{
    public AIBotImageSource()
        : base(CustomIcons.Cephai)
    {

    }
}
