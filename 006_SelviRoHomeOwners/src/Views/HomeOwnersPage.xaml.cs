/*
 * Defines a Xamarin.Forms page whose layout comes from its XAML markup, which is compiled at build
 * time.
 */
namespace SelviRo.HomeOwners.Views
{
    using Xamarin.Forms.Xaml;

    using SelviRo.Core.Views;
    using SelviRo.HomeOwners.ViewModels;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeOwnersPage : PageBase
    {
        public HomeOwnersPage()
        {
            // Builds the controls declared in the XAML, so they are not ready before this call.
            InitializeComponent();
        }
    }
}
