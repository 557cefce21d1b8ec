using SelviRo.Core.Sys;
using SelviRo.Core.Utility;
using SelviRo.Core.Views;
using SelviRo.Payments.Localization;
using SelviRo.Payments.ViewModels.Recurring;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views.Recurring
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecurringECheckPaymentPage : PageBase
    {
    }
}
