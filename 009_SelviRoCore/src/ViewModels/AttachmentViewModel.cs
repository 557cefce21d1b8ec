/*
 * Shows one attachment passed in through navigation and lets the user save or share its bytes.
 * Download goes to the share sheet on iOS and to IDownloadService on other platforms. The
 * service's completion event is subscribed in the constructor and removed in Destroy, and it
 * reports success or failure by file name. Both paths first run a platform-specific permission
 * check that may prompt the user, and each action catches and reports its own exceptions.
 */
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Core.ViewModels
{
    public class AttachmentViewModel : ViewModelBase
    {
        private readonly IDownloadService _downloadService;

        public AttachmentViewModel(IDownloadService downloadService, IConfigService configService) : base(configService)
        {
            _downloadService = downloadService;
            // Paired with the unsubscribe in Destroy; without that, the service would keep a
            // reference to this view model and call its handler after the page is gone.
            _downloadService.OnFileDownloaded += OnFileDownloaded;
        }

        private IAttachmentOriginal _attachment;
        public IAttachmentOriginal Attachment
        {
            get => _attachment;
            set
            {
                if (Equals(_attachment, value))
                {
                    return;
                }

                _attachment = value;
                OnPropertyChanged(nameof(Attachment));
            }
        }

        private Command _downloadCommand;
        public ICommand DownloadCommand =>
            _downloadCommand ??= new Command(async () => await Download());

        private Command _shareCommand;
        public ICommand ShareCommand =>
            _shareCommand ??= new Command(async () => await Share());

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Read under the lowercase key "attachment"; a missing key leaves Attachment null.
            Attachment = parameters.GetValue<IAttachmentOriginal>("attachment");
            base.OnNavigatedTo(parameters);
        }

        public override void Destroy()
        {
            _downloadService.OnFileDownloaded -= OnFileDownloaded;
            base.Destroy();
        }

        /// <summary>
        /// The message uses the current Attachment's FileName, so Attachment must still be set when
        /// the service raises the event. The ShowNotification task is not awaited, so the handler
        /// returns before the dialog closes.
        /// </summary>
        private void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            DialogService.ShowNotification(StringResources.FileDownload,
                                           e.FileSaved
                                               ? string.Format(StringResources.FileSaveSuccessfully, Attachment.FileName)
                                               : string.Format(StringResources.FileSaveError, Attachment.FileName),
                                           StringResources.Close);
        }

        /// <summary>
        /// On iOS, downloading means sharing the file through the system share sheet; other
        /// platforms write it through IDownloadService.
        /// </summary>
        private async Task Download()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                await Share();
            else
                await DownloadFile();
        }

        private async Task Share()
        {
            try
            {
                var permissionStatus = await CheckAndRequestPermission();

                // Continues only when the check produced Granted or Denied. A null result (the
                // check threw) or any other status shows a permission message, worded for photos
                // on iOS and for storage elsewhere, and stops.
                if (!permissionStatus.HasValue ||
                    (permissionStatus != PermissionStatus.Granted && permissionStatus != PermissionStatus.Denied)
                )
                {
                    var reason = StringResources.ReadWritePermissionRequestMessage;
                    if (DeviceInfo.Platform == DevicePlatform.iOS) reason = StringResources.PhotoPermissionRequestMessage;

                    await DialogService.ShowNotification(StringResources.RequirePermission,
                                                         reason,
                                                         StringResources.Close);
                    return;
                }

                if (Attachment != null)
                {
                    // The bytes are written into the app cache under the attachment's own name,
                    // replacing any cached file with that name, because ShareFile needs a path on
                    // disk.
                    var file = Path.Combine(FileSystem.CacheDirectory, Attachment.FileName);
                    File.WriteAllBytes(file, Attachment.Attachment);

                    var shareFile = new ShareFileRequest
                                    {
                                        Title = StringResources.ShareFile,
                                        File = new ShareFile(file),
                                        PresentationSourceBounds = (DeviceInfo.Platform == DevicePlatform.iOS) && (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                                            ? new System.Drawing.Rectangle(0, 20, 0, 0)
                                            : System.Drawing.Rectangle.Empty
                                    };
                    await Xamarin.Essentials.Share.RequestAsync(shareFile);
                }
                else
                {
                    // With no attachment loaded, nothing is written and the user is told there is
                    // nothing to share.
                    await DialogService.ShowNotification(StringResources.ShareFile,
                                                         StringResources.NoPhotoShare,
                                                         StringResources.Close);
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AttachmentViewModel), nameof(Share)));
            }
        }

        private async Task DownloadFile()
        {
            try
            {
                var statusValue = await CheckAndRequestPermission();
                // Null means the permission check already failed and reported its exception, so
                // this returns without a further message.
                if (!statusValue.HasValue)
                {
                    return;
                }

                if (statusValue == PermissionStatus.Granted)
                {
                    // The outcome comes back through the OnFileDownloaded event, not through a
                    // return value.
                    _downloadService.DownloadFile(Attachment.Attachment, Attachment.FileName);
                }
                else
                {
                    await DialogService.ShowNotification(StringResources.RequirePermission,
                                                         StringResources.ReadWritePermissionRequestMessage,
                                                         StringResources.Close);
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AttachmentViewModel), nameof(DownloadFile)));
            }
        }

        /// <summary>
        /// Returns Granted without prompting when access is already granted, otherwise the result
        /// of a system prompt, or null if anything throws. iOS checks Photos access, and every
        /// other platform checks storage write access.
        /// </summary>
        private async Task<PermissionStatus?> CheckAndRequestPermission()
        {
            PermissionStatus? status = null;
            try
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    status = await Permissions.CheckStatusAsync<Permissions.Photos>();
                    if (status == PermissionStatus.Granted)
                    {
                        return status;
                    }

                    // On iOS a denied permission is not requested again. Instead a notice titled
                    // with the app name is shown, and Denied is returned.
                    if (status == PermissionStatus.Denied)
                    {
                        await DialogService.ShowNotification(string.Format(StringResources.PhotoPermissionRequestTitle, AppInfo.Name),
                                                             StringResources.PhotoPermissionRequestBody,
                                                             StringResources.DialogOKButton);
                        return status;
                    }

                    status = await Permissions.RequestAsync<Permissions.Photos>();
                }
                else // DevicePlatform.Android
                {
                    status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                    if (status == PermissionStatus.Granted)
                    {
                        return status;
                    }

                    status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AttachmentViewModel), nameof(CheckAndRequestPermission)));
                return null;
            }

            return status;
        }
    }
}
