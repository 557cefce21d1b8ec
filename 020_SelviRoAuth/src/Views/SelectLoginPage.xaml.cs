/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using SelviRo.Auth.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Auth.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLoginPage : ContentPage
    {
        public SelectLoginPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
