using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates.Amenities
{
    /// <summary>
    /// The amounts of a booking's card payment, as the server worked out its fees, before it is submitted.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditCardConfirmationTemplate : ContentView
    {
        public CreditCardConfirmationTemplate()
        {
            InitializeComponent();
        }
    }
}
