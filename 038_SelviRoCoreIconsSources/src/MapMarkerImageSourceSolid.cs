/*
 * Gray icon source for LocationDashboard, the same glyph as LocationDotImageSource.
 */
namespace SelviRo.Core.Icons.Sources;

public class MapMarkerImageSourceSolid : FontImageSourceBase
{
    public MapMarkerImageSourceSolid()
        : base(CustomIcons.LocationDashboard)
    {

    }

}
