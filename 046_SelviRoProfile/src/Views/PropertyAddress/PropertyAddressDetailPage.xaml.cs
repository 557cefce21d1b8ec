/*
 * Code-behind for a page based on PageBase whose layout comes entirely from its precompiled XAML.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views.PropertyAddress
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertyAddressDetailPage : PageBase
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in the XAML; without it the page shows
        /// nothing.
        /// </summary>
        public PropertyAddressDetailPage() => InitializeComponent();
    }
}
