/*
 * Code-behind for another PageBase-derived page with XAML-declared content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.Profile.Views
{
    public partial class MyProfileTenantLoginsPage : PageBase
    {
        public MyProfileTenantLoginsPage()
        {
            // Without this call, the page shows none of its XAML controls.
            InitializeComponent();
        }
    }
}
