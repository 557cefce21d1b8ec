using SelviRo.Core.Views;

namespace SelviRo.Profile.Views
{
    public partial class MyProfileChangeEmailPasswordPage : PageBase
    {
        public MyProfileChangeEmailPasswordPage()
        {
            // Its XAML declares no child views; this loads it and assigns Page.
            InitializeComponent();
        }
    }
}
