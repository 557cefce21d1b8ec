/*
 * Code-behind for a Xamarin.Forms page built on PageBase, with its layout compiled from XAML at
 * build time.
 */
using SelviRo.Core.Templates;
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccReview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccReviewDetailsPage : PageBase
    {
        public AccReviewDetailsPage()
        {
            // Loads the XAML-defined layout, so named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
