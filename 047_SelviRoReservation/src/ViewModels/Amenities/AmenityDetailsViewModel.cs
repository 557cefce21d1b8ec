/*
 * Loads an amenity chosen by the "id" navigation parameter, fetches image data for any of its
 * gallery photos that lack one, and exposes the amenity, the photo list and the current photo for
 * binding. OnNavigatedTo drives the load: it sets Model and Title, resolves photos one at a time
 * through GetImageSource, and then replaces ImageSources with a new collection. The reserve
 * command hands the loaded model's Id to the calendar page, so it depends on Model having been set
 * by that load. IsBusy is raised around both the load and the navigation.
 */
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Exceptions;
using SelviRo.Core.ViewModels;
using SelviRo.Photos.Services;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Amenities;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelviRo.Reservation.ViewModels.Amenities
{
    public class AmenityDetailsViewModel : ViewModelBase, IAmenityDetailsViewModel
    {
        private readonly IGalleryService _galleryService;

        private readonly IAmenityService _service;

        private GalleryPhoto _currentItem;

        private AmenityModel _model;

        /// <summary>
        /// Starts as an empty collection so the view has a list to bind before the load ends.
        /// OnNavigatedTo swaps in a new instance rather than adding items to this one.
        /// </summary>
        private ObservableCollection<GalleryPhoto> _imageSources = new ObservableCollection<GalleryPhoto>();

        public AmenityDetailsViewModel(IAmenityService service, IGalleryService galleryService, IConfigService configService) : base(configService)
        {
            _service = service;
            _galleryService = galleryService;
        }

        public GalleryPhoto CurrentItem
        {
            get => _currentItem;
            set
            {
                if (Equals(_currentItem, value))
                {
                    return;
                }

                _currentItem = value;
                OnPropertyChanged(nameof(CurrentItem));
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command that wraps GoToReserveNowPage.
        /// </summary>
        public ICommand ReserveNowCommand => new Command(GoToReserveNowPage);

        public AmenityModel Model
        {
            get => _model;
            set
            {
                if (Equals(_model, value))
                {
                    return;
                }

                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public ObservableCollection<GalleryPhoto> ImageSources
        {
            get => _imageSources;
            set
            {
                if (Equals(_imageSources, value))
                {
                    return;
                }

                _imageSources = value;
                OnPropertyChanged(nameof(ImageSources));
            }
        }

        /// <summary>
        /// Passes the encrypted gallery and photo IDs to the gallery service and decodes the
        /// returned base64 attachment into an image source. Returns null when the photo is null,
        /// already has a source, or the service throws ResponseException. Any other exception
        /// reaches the caller.
        /// </summary>
        private async Task<ImageSource> GetImageSource(GalleryPhoto photo)
        {
            try
            {
                if (photo != null && photo.PhotoSource == null)
                {
                    var result = await _galleryService.GetPhotoByID(
                        EncryptionService.Encrypt(photo.GalleryId.ToString()),
                        EncryptionService.Encrypt(photo.Id.ToString()));

                    // The factory creates a new MemoryStream on every call, so the image can be
                    // read again from the decoded bytes.
                    return ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(result.AttachmentToBase64String)));
                }
            }
            catch (ResponseException ex)
            {
                Console.WriteLine(ex);
            }

            return null;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Only a string "id" starts the load. A missing or non-string id skips it, but the
            // base handler below still runs.
            if (parameters != null && parameters.ContainsKey("id") && parameters["id"] is string id)
            {
                TaskWrapper.Run(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        Model = await _service.FindById(id);
                        Title = Model.Name;

                        var photos = new List<GalleryPhoto>();
                        if (Model?.GalleryPhotos != null && Model.GalleryPhotos.Any())
                        {
                            foreach (var photo in Model.GalleryPhotos)
                            {
                                // The ??= fetches only photos that have no source yet, and awaits
                                // each fetch before starting the next. A photo whose fetch returns
                                // null is still added to the list.
                                photo.PhotoSource ??= await GetImageSource(photo);
                                photos.Add(photo);
                            }
                        }

                        // Assigning one new collection raises a single ImageSources change instead
                        // of one per photo.
                        ImageSources = new ObservableCollection<GalleryPhoto>(photos);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("AmenityDetailsViewModel", "OnNavigatedTo"), true, null, null, true);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }

            base.OnNavigatedTo(parameters);
        }

        private async void GoToReserveNowPage()
        {
            try
            {
                IsBusy = true;
                var parameters = new NavigationParameters();
                // Sends Model.Id under the same "id" key that OnNavigatedTo reads on arrival.
                parameters.Add("id", Model.Id);
                await NavigationService.NavigateAsync("AmenityCalendarPage", parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("AmenityDetailsViewModel", "GoToReserveNowPage"), true, null, null, true);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
