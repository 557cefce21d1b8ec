/*
 * Gray icon source for EyeRegular, paired with HidePasswordImageSource's EyeSlashLight.
 */
namespace SelviRo.Core.Icons.Sources;

public class ShowPasswordImageSource : FontImageSourceBase
{
    public ShowPasswordImageSource()
        : base(CustomIcons.EyeRegular)
    {

    }
}
