// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): showing a popup records
// it in Popup.OpenPopups, where the host's screen finds it.
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        public static void ShowPopup(this INavigation navigation, Popup popup)
        {
            popup.Show();
        }
    }
}
