/*
 * Gray icon source for ProfileMenu, which looks identical to UserImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class UserImageSourceSolid : FontImageSourceBase
{
    public UserImageSourceSolid()
        : base(CustomIcons.ProfileMenu)
    {

    }

}
