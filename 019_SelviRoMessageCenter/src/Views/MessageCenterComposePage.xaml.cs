/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.MessageCenter.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageCenterComposePage : PageBase
    {
        public MessageCenterComposePage()
        {
            // Builds the XAML-defined controls, so named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
