/*
 * Code-behind for a XAML-defined ContentView, compiled at build time, that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Documents.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileListItemTemplate : ContentView
    {
        public FileListItemTemplate()
        {
            // Builds the elements declared in the paired XAML; named elements are unset before
            // this call.
            InitializeComponent();
        }
    }
}
