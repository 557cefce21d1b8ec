/*
 * Code-behind whose constructor builds the view defined in its paired XAML, compiled at build
 * time.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardTaskListItemTemplate
    {
        public BoardTaskListItemTemplate()
        {
            // Generated from the XAML; without this call, the named elements stay null.
            InitializeComponent();
        }
    }
}
