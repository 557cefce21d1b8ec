/*
 * Code-behind for a content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Calendar.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarListItemTemplate : ContentView
    {
        public CalendarListItemTemplate()
        {
            // Builds the XAML-declared children, without which the view stays empty.
            InitializeComponent();
        }
    }
}
