using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Entry of the chat screen.
    /// </summary>
    public class VelberelChatEntry : Entry
    {
    }
}
