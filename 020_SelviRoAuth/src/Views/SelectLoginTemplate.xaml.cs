/*
 * A Xamarin.Forms ContentView whose content is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Auth.Views {
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SelectLoginTemplate : global::Xamarin.Forms.ContentView {
        public SelectLoginTemplate() {
            // Builds the XAML-defined elements, which are unavailable until this returns.
            InitializeComponent();
        }
    }
}
