/*
 * A list cell whose layout comes from the paired compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileNotificationsSaveTemplate : ViewCell
    {
        public MyProfileNotificationsSaveTemplate()
        {
            // Builds the views declared in XAML; without it the cell shows nothing.
            InitializeComponent();
        }
    }
}
