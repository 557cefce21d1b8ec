/*
 * Builds this element's content from its XAML markup, which is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.MessageCenter.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageCenterInboxListItemTemplate
    {
        public MessageCenterInboxListItemTemplate()
        {
            // Generated from the XAML; without this call, no markup-defined content is created.
            InitializeComponent();
        }
    }
}
