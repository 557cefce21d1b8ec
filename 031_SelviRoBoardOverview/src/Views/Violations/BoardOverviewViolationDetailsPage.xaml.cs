/*
 * Code-behind for a XAML page derived from PageBase, with its markup compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.BoardOverview.Views.Violations{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoardOverviewViolationDetailsPage : PageBase
	{
		public BoardOverviewViolationDetailsPage()
		{
			// Builds the controls declared in the XAML markup, so they exist before the page is
			// used.
			InitializeComponent();
		}
	}
}
