/*
 * Creates a StackLayout whose content comes from its XAML markup, which is compiled at build time.
 */
using SelviRo.AccRequests.ViewModels;
using SelviRo.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccCustomTemplate : StackLayout
    {
        public NewAccCustomTemplate()
        {
            // Elements named in the XAML stay null until this call loads them.
            InitializeComponent();
        }
    }
}
