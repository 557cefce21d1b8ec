/*
 * Gray icon source for EyeSlashLight; ShowPasswordImageSource draws EyeRegular instead.
 */
namespace SelviRo.Core.Icons.Sources;

public class HidePasswordImageSource : FontImageSourceBase
{
    public HidePasswordImageSource()
        : base(CustomIcons.EyeSlashLight)
    {

    }
}
