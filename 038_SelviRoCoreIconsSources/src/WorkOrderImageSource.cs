/*
 * Gray icon source that draws the WorkOrderMenu glyph; ImageSources.WorkOrder returns one.
 */
namespace SelviRo.Core.Icons.Sources;

public class WorkOrderImageSource : FontImageSourceBase
{
    public WorkOrderImageSource()
        : base(CustomIcons.WorkOrderMenu)
    {

    }

}
