/*
 * Code-behind derived from MessageCenterComposePage; its XAML is compiled at build time and loaded
 * at construction.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.MessageCenter.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageCenterReplyPage : MessageCenterComposePage
    {
        public MessageCenterReplyPage()
        {
            InitializeComponent();
        }
    }
}
