/*
 * Code-behind for a Xamarin.Forms page built on PageBase, with its layout in compiled XAML.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Directory.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DirectoryPage : PageBase
    {
        public DirectoryPage()
        {
            // Builds the XAML-declared controls, so named elements are null before this runs.
            InitializeComponent();
        }
    }
}
