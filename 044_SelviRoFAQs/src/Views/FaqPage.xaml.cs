/*
 * Code-behind that only loads the page's XAML; any other behaviour comes from PageBase.
 */
using Prism.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;

namespace SelviRo.FAQs.Views
{
    public partial class FAQPage : PageBase
    {
        public FAQPage()
        {
            InitializeComponent();
        }
    }
}
