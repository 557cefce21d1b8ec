/*
 * Code-behind for a Xamarin.Forms page deriving from PageBase, whose only logic is loading its
 * compiled XAML.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.ActionItems
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoardOverviewPortfolioBoardActionItemsNewMessagePage : PageBase
	{
		public BoardOverviewPortfolioBoardActionItemsNewMessagePage()
		{
			// Builds the controls declared in the XAML, so they exist before the page is shown.
			InitializeComponent();
		}
	}
}
