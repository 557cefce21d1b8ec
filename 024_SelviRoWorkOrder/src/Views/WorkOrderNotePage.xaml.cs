/*
 * Code-behind for a compiled XAML page on PageBase that only loads its markup.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SelviRo.WorkOrder.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkOrderNotePage : PageBase
	{
		public WorkOrderNotePage()
		{
			// Builds the XAML-declared controls; named elements stay null before this runs.
			InitializeComponent();
		}
	}
}
