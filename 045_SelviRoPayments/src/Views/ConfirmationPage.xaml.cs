/*
 * Builds a page from compiled XAML, loading its markup on construction and then hiding the
 * navigation bar's back button.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : PageBase
    {
        public ConfirmationPage()
        {
            InitializeComponent();
           NavigationPage.SetHasBackButton(this, false);
        }
    }
}
