/*
 * Code-behind for a StackLayout whose child views come from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DisabledPropertyAddressTemplate : StackLayout
	{
		public DisabledPropertyAddressTemplate()
		{
			// Builds the XAML-declared children; without this call the layout stays empty.
			InitializeComponent();
		}
	}
}
