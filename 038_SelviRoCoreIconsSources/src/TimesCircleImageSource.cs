/*
 * Gray icon source for XmarkSharpLight, the same glyph as PopUpCloseImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class TimesCircleImageSource : FontImageSourceBase
{
    public TimesCircleImageSource()
        : base(CustomIcons.XmarkSharpLight)
    {

    }
}
