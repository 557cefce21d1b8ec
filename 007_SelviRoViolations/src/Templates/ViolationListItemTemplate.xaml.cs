/*
 * Code-behind for a XAML-compiled view used as a violation list item template; it only builds the
 * view from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Violations.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ViolationListItemTemplate : ContentView
	{
		public ViolationListItemTemplate()
		{
			InitializeComponent();
		}
	}
}
