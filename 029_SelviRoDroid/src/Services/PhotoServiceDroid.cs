/*
 * Taking photos, picking files and reading bytes all delegate to BasePhotoService.
 * GetImageStreamAsync opens the system picker for any image type and awaits a TaskCompletionSource
 * on MainActivity that is meant to receive the chosen stream. CleanUp clears the base path and
 * image flag.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Photos.Services;
using Plugin.CurrentActivity;

namespace SelviRo.Droid.Services
{
    public class PhotoServiceDroid : BasePhotoService, IPhotoService
    {
        public async Task TakePhotoAsync()
        {
            await BaseTakePhotoAsync();
        }

        public async Task GetFileAsync()
        {
            await BaseGetFileAsync();
        }

        public async Task GetImageStreamAsync()
        {
            // Any exception from starting the picker or loading the photo is swallowed, so the
            // task still completes normally.
            try
            {
                var imageIntent = new Intent();

                imageIntent.SetType("image/*");
                imageIntent.SetAction(Intent.ActionGetContent);
                ((Activity)MainActivity.Instance).StartActivityForResult(
                    Intent.CreateChooser(imageIntent, StringResources.SelectPhoto), MainActivity.PickImageId);

                // MainActivity.Instance is shared, so a second call replaces the source that an
                // earlier call is waiting on.
                MainActivity.Instance.PickImageTaskCompletionSource = new TaskCompletionSource<Stream>();

                if (MainActivity.Instance.PickImageTaskCompletionSource.Task != null)
                {
                    await LoadPhotoFromTask(MainActivity.Instance.PickImageTaskCompletionSource.Task);
                }
            }
            catch (Exception ex)
            {

            }
        }

        public async Task<byte[]> GetBytesFromPath(string location = null)
        {
            return await BaseGetBytesFromPath(location);
        }

        public void CleanUp()
        {
            _PhotoPath = null;
            ImageSet = false;
        }

        string IPhotoService.GenerateFileName()
        {
            return GenerateFileName();
        }
    }
}
