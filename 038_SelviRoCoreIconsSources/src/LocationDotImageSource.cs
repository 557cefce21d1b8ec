/*
 * Gray icon source for LocationDashboard, which MapMarkerImageSourceSolid also uses.
 */
namespace SelviRo.Core.Icons.Sources;

public class LocationDotImageSource : FontImageSourceBase
{
    public LocationDotImageSource()
        : base(CustomIcons.LocationDashboard)
    {

    }
}
