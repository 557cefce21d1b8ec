/*
 * Code-behind for a StackLayout whose content is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewAccCustomTemplate : StackLayout
	{
		public NewAccCustomTemplate ()
		{
			// Builds the XAML-declared child views before the layout is used.
			InitializeComponent ();
		}
	}
}
