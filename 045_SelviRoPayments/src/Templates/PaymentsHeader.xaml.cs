/*
 * Header layout that builds its child views from the matching XAML when constructed.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SelviRo.Payments.Templates
{
	public partial class PaymentsHeader : StackLayout
	{
		public PaymentsHeader()
		{
			InitializeComponent();
		}
	}
}
