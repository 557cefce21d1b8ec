using SelviRo.Core.Views;

namespace SelviRo.Profile.Views
{
    public partial class MyProfileChangeEmailPasswordPage : PageBase
    {
        public MyProfileChangeEmailPasswordPage()
        {
            // Loads the form declared in its XAML and assigns Page.
            InitializeComponent();
        }
    }
}
