/*
 * Registration page code-behind that gives the page 45 units of top padding on iOS only, then
 * loads its compiled XAML.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationPage : PageBase
    {
        public RegistrationPage()
        {
            // Set before InitializeComponent, so any Padding set in the XAML replaces this value.
            Padding = Device.RuntimePlatform == "iOS" ? new Thickness(0, 45, 0, 0) : new Thickness(0, 0, 0, 0);
            InitializeComponent();
        }
    }
}
