/*
 * Code-behind for a folder list item view compiled from XAML; the constructor only builds the view
 * from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Documents.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FolderListItemTemplate : ContentView
    {
        #region Constructors
        public FolderListItemTemplate()
        {
            InitializeComponent();
        }
        #endregion
    }
}
