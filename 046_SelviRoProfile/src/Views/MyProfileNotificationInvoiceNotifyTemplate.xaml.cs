/*
 * Code-behind for a list cell whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileNotificationInvoiceNotifyTemplate : ViewCell
    {
        public MyProfileNotificationInvoiceNotifyTemplate()
        {
            // Builds the cell's controls from its XAML markup.
            InitializeComponent();
        }
    }
}
