/*
 * Code-behind for another XAML-compiled list cell that holds no logic beyond loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileNotificationsHeaderTemplate : ViewCell
    {
        public MyProfileNotificationsHeaderTemplate()
        {
            // Creates the XAML-defined child controls of this cell.
            InitializeComponent();
        }
    }
}
