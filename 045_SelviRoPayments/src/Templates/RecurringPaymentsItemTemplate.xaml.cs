/*
 * Code-behind for a XAML-defined view, compiled at build time; it only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecurringPaymentsItemTemplate : ContentView {
        public RecurringPaymentsItemTemplate() {
            // Creates the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
