/*
 * Code-behind for a PageBase-derived page whose content is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.Profile.Views
{
    public partial class MyProfilePage : PageBase
    {
        public MyProfilePage()
        {
            // Builds the page's declared controls.
            InitializeComponent();
        }
    }
}
