/*
 * Gray icon source for ProfileMenu, which both User image sources also use.
 */
namespace SelviRo.Core.Icons.Sources;

public class MyProfileImageSource : FontImageSourceBase
{
    public MyProfileImageSource()
        : base(CustomIcons.ProfileMenu)
    {

    }
}
