/*
 * Page built on PageBase; its constructor just loads the declared layout.
 */
using SelviRo.Core.Views;
using SelviRo.Profile.ViewModels;

namespace SelviRo.Profile.Views
{
	public partial class MyProfileManageEmailPage : PageBase
	{
		public MyProfileManageEmailPage()
		{
			InitializeComponent();
		}
	}
}
