/*
 * Code-behind for a toolkit popup whose XAML is compiled at build time; tapping its image button
 * closes it.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms.Xaml;
using SelviRo.WorkOrder.ViewModels;

namespace SelviRo.WorkOrder.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkOrderDetailsPopup : Popup
	{
		public WorkOrderDetailsPopup()
		{
			InitializeComponent();
		}

		void ImageButton_OnClicked(object sender, System.EventArgs e)
		{
			// Closes the popup with a null result, so the caller that showed it receives no value.
			Dismiss(null);
		}
	}
}
