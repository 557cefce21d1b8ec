/*
 * Code-behind that only loads the page's XAML layout at construction.
 */
namespace SelviRo.MessageCenter.Views
{
    public partial class MessageCenterPage
    {
        public MessageCenterPage()
        {
            InitializeComponent();
        }
    }
}
