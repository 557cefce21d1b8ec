using SelviRo.Core.Utility;
using SelviRo.Core.Views;
using SelviRo.Payments.Localization;
using SelviRo.Payments.ViewModels.Recurring;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views.Recurring
{
    public partial class RecurringECheckPaymentPage : PageBase
    {
    }
}
