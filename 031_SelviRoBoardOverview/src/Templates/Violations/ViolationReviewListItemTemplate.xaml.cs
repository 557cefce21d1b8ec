/*
 * Code-behind for a XAML-defined content view, with markup compiled at build time and loaded on
 * construction.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.Violations
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ViolationReviewListItemTemplate : Xamarin.Forms.ContentView
	{
		public ViolationReviewListItemTemplate()
		{
			// Builds the elements declared in the matching XAML file, so they exist before use.
			InitializeComponent();
		}
	}
}
