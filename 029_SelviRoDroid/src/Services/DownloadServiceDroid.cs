/*
 * Saves a byte array into the public Downloads folder and reports the outcome through
 * OnFileDownloaded. Success carries no message; failure carries the exception message after the
 * exception is logged with the file name. The final name comes from the base class
 * GenerateFileName applied to the combined path.
 */
using System;
using System.ComponentModel;
using System.IO;
using Android.App;
using Android.OS;
using SelviRo.Core.Services;
using SelviRo.Photos.Services;

namespace SelviRo.Droid.Services
{
    public class DownloadServiceDroid : BaseDownloadService, IDownloadService
    {
        private readonly IExceptionLogService _logService;

        public DownloadServiceDroid(IExceptionLogService logService)
        {
            _logService = logService;
        }

        public event EventHandler<DownloadEventArgs> OnFileDownloaded;

        public void DownloadFile(byte[] source, string fileName)
        {
            try
            {
                var context = Application.Context;
                var fileDestination = Path.Combine(
                    Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path, fileName);

                // A missing folder or a failed write throws here and is reported by the catch
                // below.
                File.WriteAllBytes(GenerateFileName(fileDestination), source);

                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(true, null));
            }
            catch (Exception ex)
            {
                // Logging happens before the event is raised, so a handler that throws cannot skip
                // it.
                _logService.PostException(ex, fileName);
                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(false, ex.Message));
            }
        }

        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(false, e.Error.Message));
            }
            else
            {
                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(true, null));
            }
        }
    }
}
