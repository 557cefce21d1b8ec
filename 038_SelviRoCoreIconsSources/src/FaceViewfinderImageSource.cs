/*
 * Icon source for the BiometricLogin glyph; ImageSources recolors it black.
 */
namespace SelviRo.Core.Icons.Sources;

public class FaceViewfinderImageSource : FontImageSourceBase
{
    public FaceViewfinderImageSource()
        : base(CustomIcons.BiometricLogin)
    {

    }
}
