using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Templates
{
    [XamlFilePath("Templates/GeneralInfoTemplate.xaml")]
    public partial class GeneralInfoTemplate : StackLayout
    {
        /// <summary>
        /// Builds the children declared in GeneralInfoTemplate.xaml; without this call the layout
        /// stays empty.
        /// </summary>
        public GeneralInfoTemplate()
        {
            InitializeComponent();
        }
    }
}
