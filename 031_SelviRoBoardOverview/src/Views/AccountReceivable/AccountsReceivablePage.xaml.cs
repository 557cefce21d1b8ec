/*
 * Xamarin.Forms page built from compiled XAML on PageBase, with a title hook that only calls the
 * base implementation.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountsReceivablePage : PageBase
    {
        public AccountsReceivablePage()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }

        protected override void OnSettingTitle(Label titleLabel)
        {
            base.OnSettingTitle(titleLabel);
        }
    }
}
