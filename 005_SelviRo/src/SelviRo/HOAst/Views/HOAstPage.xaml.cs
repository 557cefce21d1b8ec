/*
 * Code-behind for a PageBase page whose XAML is compiled at build time.
 */
using SelviRo.Core.Views;
using SelviRo.HOAst.ViewModels;
using Xamarin.Forms.Xaml;

namespace SelviRo.HOAst.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HOAstPage : PageBase
    {
        public HOAstPage()
        {
            // Creates the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
