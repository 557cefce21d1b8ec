/*
 * Takes its Photo from the "photo" navigation parameter, which the gallery page's tap command
 * supplies. It derives the page title from that photo. When the photo has no image source yet, it
 * fetches the photo's detail through the gallery service and fills in both the raw bytes and a
 * stream-based image on that same object. IsBusy covers the fetch.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.ViewModels;
using SelviRo.Photos.Models;
using SelviRo.Photos.Services;
using Xamarin.Forms;

namespace SelviRo.Photos.ViewModels
{
    /// <summary>
    /// One photo of a gallery at full size, with its title and caption. The photo comes from the
    /// gallery page; its image is read again when it arrives without one.
    /// </summary>
    public class PhotoViewModel : ViewModelBase
    {
        private readonly IGalleryService _galleryService;
        private Photo _photo;

        public PhotoViewModel(IGalleryService galleryService, IConfigService configService) : base(configService)
        {
            _galleryService = galleryService;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.PhotoGallery;

        public Photo Photo
        {
            get => _photo;
            set
            {
                // The equality guard skips the change event when the same photo is assigned again.
                if (Equals(_photo, value)) return;
                _photo = value;
                OnPropertyChanged(nameof(Photo));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            var photo = parameters.GetValue<Photo>("photo");
            // If the parameter is missing, the page keeps its earlier state; the base call below
            // still runs.
            if (photo != null)
            {
                Photo = photo;
                // A blank title falls back to the file name, so a photo titled "" named "pool.jpg"
                // shows "pool.jpg".
                Title = string.IsNullOrWhiteSpace(photo.Title) ? photo.FileName : photo.Title;
                if (photo.PhotoSource == null)
                {
                    // The load is queued on the main thread and not awaited, so navigation
                    // finishes before the image arrives.
                    Device.BeginInvokeOnMainThread(async () => await LoadImage(photo));
                }
            }
            base.OnNavigatedTo(parameters);
        }

        private async Task LoadImage(Photo photo)
        {
            try
            {
                IsBusy = true;
                var detail = await _galleryService.GetPhotoByID(photo.GalleryID, photo.PhotoID);
                // A null detail or empty content leaves the photo without an image; no error is
                // shown.
                if (!string.IsNullOrEmpty(detail?.AttachmentToBase64String))
                {
                    var bytes = Convert.FromBase64String(detail.AttachmentToBase64String);
                    photo.PhotoSourceByteArray = bytes;
                    // The factory opens a fresh MemoryStream over the kept bytes each time the
                    // image asks for its stream.
                    photo.PhotoSource = ImageSource.FromStream(() => new MemoryStream(bytes));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PhotoViewModel), nameof(LoadImage)), true);
            }
            finally
            {
                // The busy flag is cleared whether the fetch succeeded or threw.
                IsBusy = false;
            }
        }
    }
}
