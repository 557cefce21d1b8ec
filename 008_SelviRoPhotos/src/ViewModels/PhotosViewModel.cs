/*
 * Loads the gallery list once, on first navigation. The picker stays enabled only while at least
 * one gallery exists. Choosing a gallery starts LoadPhotos without awaiting it. LoadPhotos lists
 * the gallery's photos and fetches each photo's content one after another. It then publishes the
 * results only if that gallery is still selected. Position, CurrentItemChangeCommand and
 * CurrentItem stay in step with the carousel, and Download and Share both work on CurrentItem's
 * bytes. Download results arrive through the download service's event, which is subscribed in the
 * constructor and released in Destroy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Photos.Models;
using SelviRo.Photos.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Photos.ViewModels
{
    /// <summary>
    /// The association's photo galleries: a gallery picker, a carousel of the chosen gallery's
    /// photos, and download or share of the photo shown.
    /// </summary>
    public class PhotosViewModel : ViewModelBase
    {
        private readonly IGalleryService _galleryService;
        private readonly IDownloadService _downloadService;
        /// <summary>
        /// Starts as an empty list so Any() calls work before the first load completes.
        /// </summary>
        private IList<PhotoGallery> _photoGalleries = new List<PhotoGallery>();
        private PhotoGallery _selectedGallery;
        /// <summary>
        /// Starts empty so ShowBottomArea is false until a gallery's photos arrive.
        /// </summary>
        private IList<Photo> _photos = new List<Photo>();
        private Photo _currentItem;
        private int _position;
        private string _emptyViewText = StringResources.SelectGallery;
        private bool _isPickerEnabled;
        /// <summary>
        /// Set only after a successful gallery load, so a failed load is retried on the next
        /// navigation to this page.
        /// </summary>
        private bool _initialized;

        public PhotosViewModel(IGalleryService galleryService, IDownloadService downloadService, IConfigService configService) : base(configService)
        {
            _galleryService = galleryService;
            _downloadService = downloadService;
            // This subscription holds the view model from the service's side until Destroy removes
            // it.
            _downloadService.OnFileDownloaded += OnFileDownloaded;
            // The title comes from the photo-gallery config, or the localized menu name when that
            // config title is blank or absent.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.PhotoGallery?.Title) ? StringResources.MenuItemPhotos : ConfigService.ConfigDetails.PhotoGallery.Title;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.PhotoGallery;

        public IList<PhotoGallery> PhotoGalleries
        {
            get => _photoGalleries;
            set
            {
                if (Equals(_photoGalleries, value)) return;
                _photoGalleries = value;
                OnPropertyChanged(nameof(PhotoGalleries));
            }
        }

        public bool IsPickerEnabled
        {
            get => _isPickerEnabled;
            set
            {
                if (_isPickerEnabled == value) return;
                _isPickerEnabled = value;
                OnPropertyChanged(nameof(IsPickerEnabled));
            }
        }

        /// <summary>
        /// Choosing a gallery loads its photos.
        /// </summary>
        public PhotoGallery SelectedGallery
        {
            get => _selectedGallery;
            set
            {
                if (Equals(_selectedGallery, value)) return;
                _selectedGallery = value;
                OnPropertyChanged(nameof(SelectedGallery));
                if (value != null)
                {
                    // The setter cannot await, so the task is discarded; LoadPhotos catches and
                    // reports its own exceptions. Setting null loads nothing and leaves the
                    // current photos shown.
                    _ = LoadPhotos(value);
                }
            }
        }

        public IList<Photo> Photos
        {
            get => _photos;
            set
            {
                if (Equals(_photos, value)) return;
                _photos = value;
                OnPropertyChanged(nameof(Photos));
                // ShowBottomArea is computed from Photos, so its change is announced along with
                // the list.
                OnPropertyChanged(nameof(ShowBottomArea));
            }
        }

        public Photo CurrentItem
        {
            get => _currentItem;
            set
            {
                if (Equals(_currentItem, value)) return;
                _currentItem = value;
                OnPropertyChanged(nameof(CurrentItem));
            }
        }

        /// <summary>
        /// The carousel's position; the photo at it becomes the current one.
        /// </summary>
        public int Position
        {
            get => _position;
            set
            {
                if (_position == value) return;
                _position = value;
                OnPropertyChanged(nameof(Position));
                // Positions outside the list are stored but leave CurrentItem unchanged; with 3
                // photos, positions -1 and 3 are both ignored here.
                if (Photos != null && value >= 0 && value < Photos.Count)
                {
                    CurrentItem = Photos[value];
                }
            }
        }

        public string EmptyViewText
        {
            get => _emptyViewText;
            set
            {
                if (string.Equals(_emptyViewText, value, StringComparison.Ordinal)) return;
                _emptyViewText = value;
                OnPropertyChanged(nameof(EmptyViewText));
            }
        }

        /// <summary>
        /// The download and share buttons show only while the carousel has photos.
        /// </summary>
        public bool ShowBottomArea => Photos != null && Photos.Any();

        public ICommand CurrentItemChangeCommand => new Command<Photo>(photo =>
        {
            if (photo != null)
            {
                CurrentItem = photo;
                // CurrentItem is set first, so when Position selects the same photo the equality
                // guard makes it a no-op. A photo missing from the list gives IndexOf -1, which is
                // stored without changing CurrentItem.
                Position = Photos.IndexOf(photo);
            }
        });

        public ICommand PhotoTapCommand => new Command<Photo>(async photo =>
        {
            try
            {
                if (photo != null)
                {
                    // Passes the tapped Photo under the "photo" key that PhotoViewModel reads.
                    await NavigationService.NavigateAsync("PhotoPage", new NavigationParameters { { "photo", photo } });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PhotosViewModel), "PhotoTap"));
            }
        });

        public ICommand DownloadCommand => new Command(async () => await Download());

        public ICommand ShareCommand => new Command(async () => await Share());

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The galleries are read once; coming back from a photo keeps the gallery shown.
            if (!_initialized)
            {
                Device.BeginInvokeOnMainThread(async () => await LoadGalleries());
            }
            base.OnNavigatedTo(parameters);
        }

        public override void Destroy()
        {
            _downloadService.OnFileDownloaded -= OnFileDownloaded;
            base.Destroy();
        }

        private void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            // The message uses the file name of the photo current when the event arrives.
            DialogService.ShowNotification(StringResources.FileDownload,
                                           e.FileSaved
                                               ? string.Format(StringResources.FileSaveSuccessfully, CurrentItem?.FileName)
                                               : string.Format(StringResources.FileSaveError, CurrentItem?.FileName),
                                           StringResources.Close);
        }

        private async Task LoadGalleries()
        {
            try
            {
                IsBusy = true;
                PhotoGalleries = await _galleryService.GetGalleryFolders();
                // With no galleries, the picker stays disabled and the empty view explains why.
                IsPickerEnabled = PhotoGalleries.Any();
                EmptyViewText = IsPickerEnabled ? StringResources.SelectGallery : "There are no photo galleries.";
                _initialized = true;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PhotosViewModel), nameof(LoadGalleries)), true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Lists the gallery's photos, then reads each photo's image.
        /// </summary>
        private async Task LoadPhotos(PhotoGallery gallery)
        {
            try
            {
                IsBusy = true;
                // The picker is disabled while photos load, which stops another gallery being
                // chosen mid-load.
                IsPickerEnabled = false;
                var photos = await _galleryService.GetPhotosByGalleryID(gallery.GalleryID);
                // Fetches run one after another, so a gallery of N photos costs N+1 requests
                // before anything is shown.
                foreach (var photo in photos)
                {
                    // A photo without its own gallery id falls back to the id of the gallery being
                    // loaded.
                    var detail = await _galleryService.GetPhotoByID(photo.GalleryID ?? gallery.GalleryID, photo.PhotoID);
                    // Photos with no content keep null bytes; Download and Share later report them
                    // as unavailable.
                    if (!string.IsNullOrEmpty(detail?.AttachmentToBase64String))
                    {
                        var bytes = Convert.FromBase64String(detail.AttachmentToBase64String);
                        photo.PhotoSourceByteArray = bytes;
                        photo.PhotoSource = ImageSource.FromStream(() => new MemoryStream(bytes));
                        if (string.IsNullOrEmpty(photo.FileName))
                        {
                            photo.FileName = detail.Filename;
                        }
                    }
                }

                // Only the answer for the gallery still chosen is shown.
                if (Equals(gallery, SelectedGallery))
                {
                    Photos = photos;
                    // If Position was already 0, its setter returns early without picking a photo,
                    // so CurrentItem is set explicitly on the next line.
                    Position = 0;
                    CurrentItem = photos.FirstOrDefault();
                    // An empty string hides the empty-view message once photos exist.
                    EmptyViewText = photos.Any() ? string.Empty : "There are no photos in this gallery.";
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PhotosViewModel), nameof(LoadPhotos)), true);
            }
            finally
            {
                // Re-enabling the picker depends only on whether galleries exist, so it also
                // happens after a failed load.
                IsPickerEnabled = PhotoGalleries.Any();
                IsBusy = false;
            }
        }

        private async Task Download()
        {
            try
            {
                // Without bytes there is nothing to save, so the user is told and nothing else
                // happens.
                if (CurrentItem?.PhotoSourceByteArray == null)
                {
                    await DialogService.ShowNotification(StringResources.FileDownload, StringResources.NoPhotoShare, StringResources.Close);
                    return;
                }

                // On iOS the share sheet stands in for writing to storage.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Share();
                    return;
                }

                // Permission is checked first and requested only when not already granted, with
                // one request per tap.
                var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                if (status != PermissionStatus.Granted)
                {
                    status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }

                if (status == PermissionStatus.Granted)
                {
                    // Not awaited here; success or failure is reported through OnFileDownloaded.
                    _downloadService.DownloadFile(CurrentItem.PhotoSourceByteArray, CurrentItem.FileName);
                }
                else
                {
                    await DialogService.ShowNotification(StringResources.RequirePermission, StringResources.ReadWritePermissionRequestMessage, StringResources.Close);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PhotosViewModel), nameof(Download)));
            }
        }

        private async Task Share()
        {
            try
            {
                if (CurrentItem?.PhotoSourceByteArray == null)
                {
                    await DialogService.ShowNotification(StringResources.ShareFile, StringResources.NoPhotoShare, StringResources.Close);
                    return;
                }

                // The file goes into the app cache under the photo's file name, and
                // File.WriteAllBytes replaces any file of that name.
                var file = Path.Combine(FileSystem.CacheDirectory, CurrentItem.FileName);
                File.WriteAllBytes(file, CurrentItem.PhotoSourceByteArray);
                await Xamarin.Essentials.Share.RequestAsync(new ShareFileRequest
                {
                    Title = StringResources.ShareFile,
                    File = new ShareFile(file)
                });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PhotosViewModel), nameof(Share)));
            }
        }
    }
}
