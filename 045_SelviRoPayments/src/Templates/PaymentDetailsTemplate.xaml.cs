/*
 * StackLayout code-behind whose paired XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentDetailsTemplate : StackLayout
    {
        public PaymentDetailsTemplate()
        {
            // Builds the child views declared in that compiled XAML.
            InitializeComponent();
        }
    }
}
