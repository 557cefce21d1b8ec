/*
 * Code-behind for a StackLayout whose XAML markup is compiled at build time and loaded on
 * construction.
 */
namespace SelviRo.Payments.Templates {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class EditableBillingAddressTemplate : global::Xamarin.Forms.StackLayout {
        
        public EditableBillingAddressTemplate() {
            // Creates the child views declared in the paired XAML file.
            this.InitializeComponent();
        }
    }
}
