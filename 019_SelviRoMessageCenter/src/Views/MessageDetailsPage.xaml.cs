/*
 * Code-behind that only loads the page's XAML layout when constructed.
 */
namespace SelviRo.MessageCenter.Views
{
    public partial class MessageDetailsPage
    {
        public MessageDetailsPage()
        {
            InitializeComponent();
        }
    }
}
