using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Button of a dashboard tile; its Text names the page the tile opens.
    /// </summary>
    public class ItemButton : Button
    {
    }
}
