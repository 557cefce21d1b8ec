/*
 * Code-behind for a list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileNotificationsSMSOptionTemplate : ViewCell
    {
        public MyProfileNotificationsSMSOptionTemplate()
        {
            // Builds the cell's views from the XAML; they stay unset until this call.
            InitializeComponent();
        }
    }
}
