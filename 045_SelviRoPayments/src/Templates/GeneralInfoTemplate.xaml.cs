/*
 * Code-behind for a StackLayout whose child views come from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates
{
    public partial class GeneralInfoTemplate : StackLayout
    {
        public GeneralInfoTemplate()
        {
            InitializeComponent();
        }
    }
}
