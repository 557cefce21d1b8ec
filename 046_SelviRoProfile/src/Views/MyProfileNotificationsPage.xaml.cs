/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and loaded on
 * construction.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileNotificationsPage : PageBase
    {
        public MyProfileNotificationsPage()
        {
            // Builds the page's elements from its XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
