/*
 * Code-behind for a XAML view compiled at build time, adding no logic beyond loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.AccReview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CorrespondenceListItemTemplate : ContentView
    {
        public CorrespondenceListItemTemplate()
        {
            // Builds the children declared in the XAML, so named elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}
