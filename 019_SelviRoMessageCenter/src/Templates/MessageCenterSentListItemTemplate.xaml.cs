/*
 * Code-behind for a XAML template that is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.MessageCenter.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageCenterSentListItemTemplate
    {
        public MessageCenterSentListItemTemplate()
        {
            // Builds the elements declared in the XAML markup.
            InitializeComponent();
        }
    }
}
