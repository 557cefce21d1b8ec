/*
 * Code-behind for a StackLayout whose children come from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Templates.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationTemplate : StackLayout
    {
        public RegistrationTemplate()
        {
            // Builds the children declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
