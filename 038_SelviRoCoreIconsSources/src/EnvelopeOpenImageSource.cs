/*
 * Gray icon source for EnvelopeOpenLight, as EnvelopeOpenImageSourceSolid also uses.
 */
namespace SelviRo.Core.Icons.Sources;

public class EnvelopeOpenImageSource : FontImageSourceBase
{
    public EnvelopeOpenImageSource()
        : base(CustomIcons.EnvelopeOpenLight)
    {

    }

}
