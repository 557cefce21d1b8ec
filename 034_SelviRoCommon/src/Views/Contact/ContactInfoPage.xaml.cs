/*
 * Code-behind for a XAML page built on PageBase; constructing it only loads the markup.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Views.Contact
{
    public partial class ContactInfoPage : PageBase
    {
        public ContactInfoPage()
        {
            InitializeComponent();
        }
    }
}
