/*
 * Gray icon source for the Dashboard glyph (U+E065), not for DashboardMenu.
 */
namespace SelviRo.Core.Icons.Sources;

public class DashboardImageSource : FontImageSourceBase
{
    public DashboardImageSource()
        : base(CustomIcons.Dashboard)
    {
    }
}
