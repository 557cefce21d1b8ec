/*
 * Declares saving a byte array under a file name, with an OnFileDownloaded event that carries
 * DownloadEventArgs.
 */
using System;


namespace SelviRo.Core.Services

{
    public interface IDownloadService
    {
        void DownloadFile(byte[] source, string fileName);
        event EventHandler<DownloadEventArgs> OnFileDownloaded;
    }
}
