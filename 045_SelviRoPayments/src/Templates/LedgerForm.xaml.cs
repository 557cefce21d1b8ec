/*
 * Code-behind for a StackLayout built entirely from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates
{
    public partial class LedgerForm : StackLayout
    {
        public LedgerForm()
        {
            InitializeComponent();
        }
    }
}
