/*
 * Code-behind for a StackLayout whose child views come from XAML compiled at build time.
 */
#pragma warning disable
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ECheckDetailBody : StackLayout {
		public ECheckDetailBody ()
		{
			// Builds the XAML-declared children; without this call the layout stays empty.
			InitializeComponent ();
		}
	}
}
