/*
 * Code-behind for a XAML page derived from PageBase; the XamlCompilation attribute has its markup
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace SelviRo.Reservation.Views.Reservations
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CalenderDetails : global::SelviRo.Core.Views.PageBase
    {
        public CalenderDetails()
        {
            // Builds the page's controls from its markup, so it must run before any of them are
            // used.
            InitializeComponent();
        }
    }
}
