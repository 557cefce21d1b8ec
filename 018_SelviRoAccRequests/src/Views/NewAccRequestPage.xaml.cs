/*
 * Code-behind for the new ACC request page; its constructor only builds the XAML-defined layout,
 * which is compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Core.Services;
using SelviRo.Core.Views;
using SelviRo.AccRequests.ViewModels;
using SelviRo.AccRequests.Services;
using SelviRo.Config.Services;

namespace SelviRo.AccRequests.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccRequestPage : PageBase
    {
        public NewAccRequestPage()
        {
            InitializeComponent();
        }
    }
}
