using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Label showing a phone number; a tap opens the dialer with the digits of its text, so a
    /// label such as "H - " before the number is left out.
    /// </summary>
    public class TappablePhoneLabel : TappableLabel
    {
        public TappablePhoneLabel()
        {
            TextDecorations = TextDecorations.Underline;
            Command = new Command(() =>
            {
                var number = new string((Text ?? "").Where(c => char.IsDigit(c) || c == '+').ToArray());
                if (number.Length > 0)
                {
                    PhoneDialer.Open(number);
                }
            });
        }
    }
}
