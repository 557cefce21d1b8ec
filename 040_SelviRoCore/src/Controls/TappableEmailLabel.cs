using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Label showing an e-mail address; a tap opens a new message to it.
    /// </summary>
    public class TappableEmailLabel : TappableLabel
    {
        public TappableEmailLabel()
        {
            TextDecorations = TextDecorations.Underline;
            Command = new Command(async () =>
            {
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    await Email.ComposeAsync(string.Empty, string.Empty, Text.Trim());
                }
            });
        }
    }
}
