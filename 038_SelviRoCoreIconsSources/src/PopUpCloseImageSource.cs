/*
 * Gray icon source for XmarkSharpLight, which TimesCircleImageSource also uses.
 */
namespace SelviRo.Core.Icons.Sources;

public class PopUpCloseImageSource : FontImageSourceBase
{
    public PopUpCloseImageSource()
        : base(CustomIcons.XmarkSharpLight)
    {

    }

}
