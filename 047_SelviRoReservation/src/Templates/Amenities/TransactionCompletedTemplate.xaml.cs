using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates.Amenities
{
    /// <summary>
    /// The end of a paid booking that the association approves at once.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionCompletedTemplate : ContentView
    {
        public TransactionCompletedTemplate()
        {
            InitializeComponent();
        }
    }
}
