/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.AccReview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommitteeNoteListItemTemplate : ContentView
    {
        public CommitteeNoteListItemTemplate()
        {
            // Builds the views declared in the paired XAML, so they exist before anything else
            // uses them.
            InitializeComponent();
        }
    }
}
