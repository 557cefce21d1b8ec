/*
 * Gives derived view models one flow for picking an image or file as an attachment. An action
 * sheet chooses between gallery, camera and file browsing, the matching permission is checked and
 * requested if needed, and the chosen IPhotoService operation loads the content. The bytes are
 * then read back from the photo service, size-checked and returned base64-encoded. Null means the
 * user cancelled, permission was refused, nothing was read, the file was too large or an error
 * occurred.
 */
using System;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using Xamarin.Essentials;

namespace SelviRo.Core.ViewModels
{
    public abstract class AttachmentViewModelBase : ViewModelBase
    {
        protected readonly IPhotoService PhotoService;

        protected AttachmentViewModelBase(IPhotoService photoService, IConfigService configService) : base(configService)
        {
            PhotoService = photoService;
        }

        public async Task<AttachmentModel> GetImageAttachment()
        {
            try
            {
                var action = await DialogService.ShowActionSheet(StringResources.AddAttachment,
                                                                 new[] { StringResources.Gallery, StringResources.TakeAPhoto, StringResources.Browse },
                                                                 StringResources.Cancel);
                // The chosen label is compared with the same localized strings that were offered,
                // so matching works in any language; an unrecognized result reaches the final else
                // and returns null.
                if (action == StringResources.Cancel)
                {
                    return null;
                }

                if (action == StringResources.Gallery)
                {
                    var status = await CheckAndRequestPhotosPermission();
                    // Any status other than Granted, including null from a failed check, returns
                    // null without a message.
                    if (status == PermissionStatus.Granted)
                        await PhotoService.GetImageStreamAsync();
                    else
                        return null;
                }
                else if (action == StringResources.TakeAPhoto)
                {
                    var status = await CheckAndRequestCameraPermission();
                    if (status == PermissionStatus.Granted)
                        await PhotoService.TakePhotoAsync();
                    else
                        return null;
                }
                else if (action == StringResources.Browse)
                {
                    var status = await CheckAndRequestFilePermission();
                    if (status == PermissionStatus.Granted)
                        await PhotoService.GetFileAsync();
                    else
                        return null;
                }
                else
                {
                    return null;
                }

                // The pick calls above discard their results, and the content is read here through
                // the photo service. Picking and reading must therefore go through the same
                // service before CleanUp runs. Null bytes mean nothing was picked and give null.
                var bytes = await PhotoService.GetBytesFromPath();
                if (bytes == null)
                {
                    return null;
                }

                // The photo service decides the size limit. The model carries the base64 text, a
                // generated file name and the raw byte count, not the base64 length.
                if (PhotoService.FileSizeIsAllowed(bytes.Length))
                {
                    return new AttachmentModel
                           {
                               AttachmentToBase64String = Convert.ToBase64String(bytes),
                               FileName = PhotoService.GenerateFileName(),
                               FileSize = bytes.Length
                           };
                }

                await DialogService.ShowNotification(StringResources.Alert,
                                                     StringResources.FileSizeTooLarge,
                                                     StringResources.DialogOKButton);
                return null;
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AttachmentViewModelBase), nameof(GetImageAttachment)));
                return null;
            }
            finally
            {
                // Runs on every exit, including the early null returns, cancellation and
                // exceptions, so the service is cleaned up after each attempt.
                PhotoService.CleanUp();
            }
        }

        /// <summary>
        /// Checks that Photo Permission is granted. If it's not, it will request for it first.
        /// </summary>
        private async Task<PermissionStatus?> CheckAndRequestPhotosPermission()
        {
            // Null comes back only when an exception was caught and reported; GetImageAttachment
            // accepts a status only if it is Granted.
            PermissionStatus? status = null;
            try
            {
                // iOS asks for Photos access and Android below version 13 for storage read access.
                // The test uses the major OS version, so Android 13 and later skips both the check
                // and the prompt.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    status = await Permissions.CheckStatusAsync<Permissions.Photos>();
                    if (status == PermissionStatus.Granted)
                    {
                        return status;
                    }

                    status = await Permissions.RequestAsync<Permissions.Photos>();
                }
                else if(DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Version.Major >= 13)
                {
                    //For Android version 13 and above, permission requests should be handled by Photo picker which internally handled the permission request if needed.
                    return PermissionStatus.Granted;
                }
                else // DevicePlatform.Android
                {
                    status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
                    if (status == PermissionStatus.Granted)
                    {
                        return status;
                    }

                    status = await Permissions.RequestAsync<Permissions.StorageRead>();
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AttachmentViewModelBase), nameof(CheckAndRequestPhotosPermission)));
                return null;
            }

            return status;
        }

        /// <summary>
        /// The same check-then-request pattern for the camera on every platform: an existing grant
        /// returns without a prompt, otherwise the prompt's answer is returned, or null on
        /// exception.
        /// </summary>
        private async Task<PermissionStatus?> CheckAndRequestCameraPermission()
        {
            PermissionStatus? status = null;
            try
            {
                status = await Permissions.CheckStatusAsync<Permissions.Camera>();
                if (status == PermissionStatus.Granted)
                {
                    return status;
                }

                status = await Permissions.RequestAsync<Permissions.Camera>();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AttachmentViewModelBase), nameof(CheckAndRequestCameraPermission)));
                return null;
            }

            return status;
        }

        private async Task<PermissionStatus?> CheckAndRequestFilePermission()
        {
            PermissionStatus? status = null;
            try
            {
                // iOS reports Granted without any system call; elsewhere storage read access is
                // checked and, if missing, requested.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    //No need for permission on iOS when getting a file.
                    return PermissionStatus.Granted;
                }

                status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
                if (status == PermissionStatus.Granted)
                {
                    return status;
                }

                status = await Permissions.RequestAsync<Permissions.StorageRead>();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AttachmentViewModelBase), nameof(CheckAndRequestFilePermission)));
                return null;
            }

            return status;
        }
    }
}
