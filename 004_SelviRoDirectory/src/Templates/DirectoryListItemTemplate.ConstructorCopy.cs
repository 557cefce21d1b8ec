/*
 * Code-behind for the directory list item view, which loads its compiled XAML.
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
            InitializeComponent();
        }
    }

}
