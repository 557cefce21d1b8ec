/*
 * Shows the attachment bytes of an AttachmentViewModel in AttachmentImage. When the binding
 * context becomes such a view model, the page subscribes to its PropertyChanged and draws the
 * current image at once. After that, every change of Attachment redraws the image from the new
 * bytes.
 */
using System.ComponentModel;
using System.IO;
using SelviRo.Core.ViewModels;
using Xamarin.Forms.Xaml;

namespace SelviRo.Core.Views
{
    /// <summary>
    /// Shows an image attachment with its download and share buttons.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentPage : PageBase
    {
        public AttachmentPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is AttachmentViewModel viewModel)
            {
                viewModel.PropertyChanged += OnViewModelPropertyChanged;
                ShowImage(viewModel);
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AttachmentViewModel.Attachment))
            {
                // The cast holds because the handler is only attached to AttachmentViewModel
                // instances.
                ShowImage((AttachmentViewModel)sender);
            }
        }

        private void ShowImage(AttachmentViewModel viewModel)
        {
            var bytes = viewModel.Attachment?.Attachment;
            // A null attachment or null bytes clear the image. Each time the image loader asks,
            // the factory opens a fresh MemoryStream over the same array.
            AttachmentImage.Source = bytes == null ? null : Xamarin.Forms.ImageSource.FromStream(() => new MemoryStream(bytes));
        }
    }
}
