/*
 * Page built on PageBase whose constructor only loads its declared layout.
 */
using SelviRo.Core.Views;

namespace SelviRo.Profile.Views
{
	public partial class MyProfileInterestGroupsPage : PageBase
	{
		public MyProfileInterestGroupsPage()
		{
			InitializeComponent();
		}
	}
}
