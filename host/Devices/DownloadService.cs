// Plays the phone's part (029's DownloadServiceDroid): a download is written into the downloads/ folder of the
// current directory (the phone's Downloads), its path printed, and OnFileDownloaded raised.
using System;
using System.IO;
using SelviRo.Core.Services;

namespace SelviRo.Host.Devices
{
    public class DownloadService : BaseDownloadService, IDownloadService
    {
        private readonly IExceptionLogService _logService;

        public DownloadService(IExceptionLogService logService)
        {
            _logService = logService;
        }

        public event EventHandler<DownloadEventArgs> OnFileDownloaded;

        /// <summary>The folder downloads and prints go to.</summary>
        public static string Folder => System.IO.Directory.CreateDirectory(Path.GetFullPath("downloads")).FullName;

        public void DownloadFile(byte[] source, string fileName)
        {
            try
            {
                var path = GenerateFileName(Path.Combine(Folder, Path.GetFileName(fileName)));
                File.WriteAllBytes(path, source);
                Console.WriteLine($"[download] {path}");
                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(true, null));
            }
            catch (Exception ex)
            {
                _logService.PostException(ex, fileName);
                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(false, ex.Message));
            }
        }
    }
}
