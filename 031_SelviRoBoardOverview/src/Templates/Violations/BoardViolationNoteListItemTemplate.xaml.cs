/*
 * Code-behind for a Xamarin.Forms content view compiled from XAML, adding no behavior beyond
 * loading that markup.
 */
using Prism.Ioc;
using Prism.Navigation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Core.Views;

namespace SelviRo.BoardOverview.Templates.Violations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardViolationNoteListItemTemplate : ContentView
    {
        public BoardViolationNoteListItemTemplate()
        {
            // Builds the elements declared in the paired XAML; without it the view renders empty.
            InitializeComponent();
        }
    }
}
