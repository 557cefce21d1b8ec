/*
 * Xamarin.Forms page code-behind whose constructor only loads the page layout declared in its XAML
 * through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.MessageCenter.Views
{
    public partial class AttachmentViewerPage : ContentPage
    {
        public AttachmentViewerPage()
        {
            InitializeComponent();
        }
    }
}
