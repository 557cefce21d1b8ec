/*
 * Code-behind for a XAML-defined view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SelviRo.BoardOverview.Templates.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewBoardTaskMessageTemplate : ContentView
    {
        public NewBoardTaskMessageTemplate()
        {
            // Builds the view from its XAML, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
