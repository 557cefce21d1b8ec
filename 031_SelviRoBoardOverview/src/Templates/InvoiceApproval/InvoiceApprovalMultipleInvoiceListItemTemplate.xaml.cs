/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its compiled XAML file.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.InvoiceApproval
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InvoiceApprovalMultipleInvoiceListItemTemplate : ContentView
	{
		public InvoiceApprovalMultipleInvoiceListItemTemplate ()
		{
			// Builds the XAML-defined content; named elements are unavailable before this call.
			InitializeComponent ();
		}
	}
}
