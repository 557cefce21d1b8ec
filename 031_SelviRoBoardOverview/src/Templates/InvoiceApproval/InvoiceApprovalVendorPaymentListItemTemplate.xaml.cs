/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.InvoiceApproval
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class InvoiceApprovalVendorPaymentListItemTemplate : ContentView
	{
		public InvoiceApprovalVendorPaymentListItemTemplate ()
		{
			// Builds the XAML-defined elements; named elements stay unset until this runs.
			InitializeComponent ();
		}
	}
}
