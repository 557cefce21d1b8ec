/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its XAML, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Directory.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DirectoryListItemTemplate : ContentView
    {
        public DirectoryListItemTemplate()
        {
            // Builds the XAML-declared content; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
