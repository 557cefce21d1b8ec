/*
 * Violation details page that loads its compiled XAML and binds the title label's margin to
 * PageTitleMargin once the base page has configured that label.
 */
using SelviRo.Core.Templates;
using SelviRo.Core.Views;
using SelviRo.Violations.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Violations.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViolationDetailsPage : PageBase
    {
        public ViolationDetailsPage()
        {
            InitializeComponent();
        }

        protected override void OnSettingTitle(Label titleLabel)
        {
            base.OnSettingTitle(titleLabel);
            // Runs after the base setup, so this margin binding comes after anything the base
            // applied.
            titleLabel.SetBinding(View.MarginProperty, "PageTitleMargin");
        }
    }
}
