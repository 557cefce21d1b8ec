/*
 * Gray icon source for EnvelopeOpenLight, the same glyph as EnvelopeOpenImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class EnvelopeOpenImageSourceSolid : FontImageSourceBase
{
    public EnvelopeOpenImageSourceSolid()
        : base(CustomIcons.EnvelopeOpenLight)
    {

    }

}
