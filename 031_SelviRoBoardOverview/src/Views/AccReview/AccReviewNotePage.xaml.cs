/*
 * Code-behind for a PageBase page whose XAML is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccReview;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccReviewNotePage : PageBase
{
    public AccReviewNotePage()
    {
        // Builds the XAML-defined controls; named elements stay null until this runs.
        InitializeComponent();
    }
}
