/*
 * Code-behind for a content view whose XAML is compiled ahead of time; its only logic is loading
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.Violations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardViolationAttachmentListItemTemplate : ContentView
    {
        public BoardViolationAttachmentListItemTemplate()
        {
            // Builds the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
