/*
 * Code-behind for a PageBase-derived Xamarin.Forms page whose XAML is compiled at build time.
 */
using SelviRo.BoardOverview.ViewModels;
using SelviRo.Core.Views;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccountReceivable
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CollectionActivityPage : PageBase
	{
		public CollectionActivityPage()
		{
			// Builds the controls declared in XAML; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
