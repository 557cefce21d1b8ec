using SelviRo.Core.Views;
using Xamarin.Forms;

namespace SelviRo.Payments.Views
{
    public partial class ConfirmationPage : PageBase
    {
        /// <summary>
        /// Do not modify this function
        /// This method is managed by IDE
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Builds the layout from ConfirmationPage's markup; without this call the page stays
            // empty.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ConfirmationPage));
        }
    }
}
