/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Violations.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViolationViewNotePage : Core.Views.PageBase
    {
        public ViolationViewNotePage()
        {
            // Builds the XAML-declared controls; must run before they are used.
            InitializeComponent();
        }
    }
}
