using SelviRo.Core.Icons;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecurringPaymentsPage : PageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecurringPaymentsPage"/> class.
        /// </summary>
        public RecurringPaymentsPage()
        {
            // Builds the compiled XAML layout, whose bindings are typed against
            // IRecurringPaymentsViewModel through x:DataType.
            InitializeComponent();
        }
    }
}
