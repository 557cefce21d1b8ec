/*
 * Code-behind for a page whose XAML is compiled at build time; it only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.BoardOverview.ViewModels.AccReview;
using SelviRo.Core.Views;

namespace SelviRo.BoardOverview.Views.AccReview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccReviewsPage : PageBase
    {
        public AccReviewsPage()
        {
            // Named elements from the XAML are unset until this call runs.
            InitializeComponent();
        }
    }
}
