/*
 * Defines two pages built on the shared page base, each loading its layout from the XAML file
 * named in its attribute. NewsDetailsPage has the class name that matches the page name
 * NewsViewModel navigates to.
 */
namespace SelviRo.News.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlFilePathAttribute("Views/NewsDetailsPage.xaml")]
    public class NewsDetailsPage : global::SelviRo.Core.Views.PageBase {
        
        public NewsDetailsPage() {
            // The XAML layout is loaded in the constructor so the page's elements exist before the
            // page is shown.
            this.InitializeComponent();
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(NewsDetailsPage));
        }
    }
    
    [XamlFilePathAttribute("Views/NewsPage.xaml")]
    public class NewsPage : global::SelviRo.Core.Views.PageBase {
        
        public NewsPage() {
            this.InitializeComponent();
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(NewsPage));
        }
    }
}
