/*
 * Chooses the cell layout for each item in a list of property addresses: primary addresses get one
 * template, other addresses another, and non-address items get a blank cell.
 */
using SelviRo.Profile.Models.PropertyAddress;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views.PropertyAddress
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertyAddressTemplate : ViewCell
    {
        public PropertyAddressTemplate()
        {
            InitializeComponent();
        }
    }

    public class PropertyAddressTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _primaryPropertyAddressTemplate;
        private readonly DataTemplate _propertyAddressTemplate;

        public PropertyAddressTemplateSelector()
        {
            // Both templates are built once here and reused for every address item, so selection
            // allocates nothing for them.
            _primaryPropertyAddressTemplate = new DataTemplate(typeof(PrimaryPropertyAddressTemplate));
            _propertyAddressTemplate = new DataTemplate(typeof(PropertyAddressTemplate));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is PropertyAddressModel propertyAddress)
            {
                return propertyAddress.IsPrimary ? _primaryPropertyAddressTemplate : _propertyAddressTemplate;
            }
            else
            {
                // Anything that is not a PropertyAddressModel, including null, gets a fresh blank
                // ViewCell template on each call.
                return new DataTemplate(typeof(ViewCell));
            }
        }
    }
}
