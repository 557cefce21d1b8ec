using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    /// <summary>
    /// The Payments tab: the account's header and the payment options the server offers it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentsPage : TabbedBasePage
    {
        public PaymentsPage()
        {
            InitializeComponent();
        }

        public override string IconTitle => StringResources.MenuItemPayments;

        public override string IconImageSource => "PaymentsNew.png";

        public override string Id => PageNameConstants.NAMEOF_PAYMENTS_PAGE;
    }
}
