using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    /// <summary>
    /// Bank details of a one-time e-check payment.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OneTimeECheckDetailPage : PageBase
    {
        public OneTimeECheckDetailPage()
        {
            InitializeComponent();
        }
    }
}
