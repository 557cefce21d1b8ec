/*
 * Code-behind for a page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAccountPage
    {
        public AddAccountPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
