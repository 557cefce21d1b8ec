using SelviRo.Core.Views;
using SelviRo.Payments.PaymentHazardPopups;
using SelviRo.Payments.Services;
using SelviRo.Payments.Services.Core;
using SelviRo.Payments.ViewModels.Core;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificationPage : PageBase
    {
    }
}
