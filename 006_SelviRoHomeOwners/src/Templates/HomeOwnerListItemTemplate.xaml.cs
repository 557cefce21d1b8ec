/*
 * Code-behind for a reusable content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.HomeOwners.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeOwnerListItemTemplate : ContentView
    {
        public HomeOwnerListItemTemplate()
        {
            // Without this call the XAML-defined children are never created.
            InitializeComponent();
        }
    }
}
