/*
 * Code-behind for a XAML page built on PageBase whose constructor only loads its markup.
 */
using SelviRo.Core.Views;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.WorkOrders
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoardWorkOrdersPage : PageBase
	{
		public BoardWorkOrdersPage()
		{
			// Builds the controls declared in the XAML, so they are usable once construction
			// finishes.
			InitializeComponent();
		}
	}
}
