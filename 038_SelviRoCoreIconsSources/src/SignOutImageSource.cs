/*
 * Gray icon source for LogoutMenu; ImageSources.SignOut returns a new one.
 */
namespace SelviRo.Core.Icons.Sources;

public class SignOutImageSource : FontImageSourceBase
{
    public SignOutImageSource()
        : base(CustomIcons.LogoutMenu)
    {
    }
}
