using SelviRo.Core.Views;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    public partial class VerificationPage : PageBase
    {
    }
}
