/*
 * Code-behind for a XAML page built on PageBase whose markup is compiled at build time, so XAML
 * errors show up at build rather than at runtime.
 */
using SelviRo.Core.Controls;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Views.CustomContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomContentDetailsPage : PageBase
    {
        public CustomContentDetailsPage()
        {
            InitializeComponent();
        }
    }
}
