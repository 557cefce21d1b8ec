/*
 * Code-behind for a PageBase-derived page whose XAML is compiled at build time rather than parsed
 * at runtime.
 */
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileBillingInformationPage : PageBase
    {
        public MyProfileBillingInformationPage()
        {
            // Builds the controls declared in this page's XAML.
            InitializeComponent();
        }
    }
}
