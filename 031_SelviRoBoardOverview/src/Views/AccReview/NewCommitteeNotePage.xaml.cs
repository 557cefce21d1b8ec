/*
 * Code-behind for a XAML page based on PageBase; its constructor only loads the compiled markup.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccReview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewCommitteeNotePage : PageBase
    {
        public NewCommitteeNotePage()
        {
            // Must run before any control declared in the XAML is touched.
            InitializeComponent();
        }
    }
}
