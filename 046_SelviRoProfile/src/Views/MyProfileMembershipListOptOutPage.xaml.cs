/*
 * Code-behind for a compiled XAML page derived from PageBase; it adds no logic beyond loading its
 * markup.
 */
using FFImageLoading.Forms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Core.Controls;
using SelviRo.Core.Views;
using PageBase = SelviRo.Core.Views.PageBase;


namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileMembershipListOptOutPage : PageBase
    {
        public MyProfileMembershipListOptOutPage()
        {
            // Builds the controls declared in the paired XAML, so named elements exist only after
            // this call.
            InitializeComponent();
        }
    }
}
