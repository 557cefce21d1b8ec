/*
 * StackLayout template whose child views come from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Icons;
using SelviRo.AccRequests.ViewModels;

namespace SelviRo.AccRequests.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccTemplate : StackLayout
    {
        public NewAccTemplate()
        {
            // Builds the XAML-declared views; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
