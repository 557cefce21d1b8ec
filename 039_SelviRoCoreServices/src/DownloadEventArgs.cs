/*
 * Event data for a download result: whether the file was saved, plus error text that is null
 * unless given.
 */
using System;

namespace SelviRo.Core.Services
{
    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved;
        public string Errors = string.Empty;

        public DownloadEventArgs(bool fileSaved, string errors = null) 
        {
            FileSaved = fileSaved;
            Errors = errors;
        }
    }
}
