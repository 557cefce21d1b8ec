/*
 * Code-behind for a list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyProfileNotificationsSubHeaderEventsTemplate : ViewCell
    {
        public MyProfileNotificationsSubHeaderEventsTemplate()
        {
            // Builds the XAML-declared view tree for this cell.
            InitializeComponent();
        }
    }
}
