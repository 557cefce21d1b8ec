/*
 * Gray icon source for ProfileMenu, the same glyph as MyProfileImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class UserImageSource : FontImageSourceBase
{
    public UserImageSource()
        : base(CustomIcons.ProfileMenu)
    {

    }

}
