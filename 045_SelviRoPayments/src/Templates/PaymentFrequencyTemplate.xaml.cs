/*
 * Code-behind for a StackLayout whose XAML is compiled at build time and loaded on construction.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentFrequencyTemplate : Xamarin.Forms.StackLayout
    {
        /// <summary>
        /// InitializeComponent builds the child views declared in the paired XAML.
        /// </summary>
        public PaymentFrequencyTemplate() => InitializeComponent();
    }
}
