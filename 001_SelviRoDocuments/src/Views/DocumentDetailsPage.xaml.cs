/*
 * Code-behind for the page named when DocumentDetailsViewModel opens a subfolder; it only compiles
 * and loads its XAML.
 */
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using SelviRo.Documents.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Documents.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentDetailsPage : PageBase
    {
        public DocumentDetailsPage()
        {
            InitializeComponent();
        }
    }
}
