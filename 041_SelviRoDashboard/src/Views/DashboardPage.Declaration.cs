#nullable disable
using SelviRo.Dashboard.ViewModels;
using SelviRo.Core.Views;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Dashboard.Views
{
    public partial class DashboardPage : TabbedBasePage
    {
    }
}
