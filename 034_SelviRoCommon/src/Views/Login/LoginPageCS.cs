/*
 * Login page code-behind that sets padding by platform, 35 units of top padding on iOS and none
 * elsewhere, before loading its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Views.Login
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            // Set before InitializeComponent, so any Padding the markup assigns would override
            // this value.
            Padding = Device.RuntimePlatform == "iOS" ? new Thickness(0, 35, 0, 0) : new Thickness(0, 0, 0, 0);
            InitializeComponent();
        }
    }
}
