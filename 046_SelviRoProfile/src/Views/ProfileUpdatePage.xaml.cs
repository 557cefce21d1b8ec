/*
 * Code-behind that builds the page from its compiled XAML and hides the navigation bar's back
 * button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.Profile.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProfileUpdatePage : PageBase
	{
		public ProfileUpdatePage()
		{
			InitializeComponent();
			// Only the navigation bar button is hidden, so the page offers no toolbar route back.
			NavigationPage.SetHasBackButton(this, false);
		}
    }
}
