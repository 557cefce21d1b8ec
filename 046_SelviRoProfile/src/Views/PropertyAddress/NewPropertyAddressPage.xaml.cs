/*
 * Code-behind for a XAML-compiled page based on PageBase, whose constructor only loads the page's
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;
using System.Runtime.CompilerServices;

namespace SelviRo.Profile.Views.PropertyAddress
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewPropertyAddressPage : PageBase
    {
        public NewPropertyAddressPage()
        {
            
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
