/*
 * Code-behind for a XAML ContentView whose layout comes entirely from its compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.AccReview
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccReviewListItemTemplate : ContentView
	{
		public AccReviewListItemTemplate()
		{
			// Builds the elements declared in the paired XAML; named elements stay null until this
			// runs.
			InitializeComponent();
		}
	}
}
