/*
 * Dashboard tab page that gives the base page its menu title, icon file and page id, and builds
 * its XAML layout.
 */
#nullable enable
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Dashboard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : TabbedBasePage
    {
        public override string IconTitle => StringResources.MenuItemDashboard;
        public override string IconImageSource => "DashboardNew.png";
        public override string Id => PageNameConstants.NAMEOF_DASHBOARD_PAGE;

        public DashboardPage()
        {
            // Builds the controls declared in XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
