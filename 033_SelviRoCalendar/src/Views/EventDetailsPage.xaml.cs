/*
 * Code-behind for a page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Calendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetailsPage 
    {
        public EventDetailsPage()
        {
            // Builds the elements declared in XAML, so it must run before anything uses them.
            InitializeComponent();
        }
    }
}
