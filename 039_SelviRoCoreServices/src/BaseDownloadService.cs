using System.IO;

namespace SelviRo.Core.Services
{
    /// <summary>
    /// The part the platforms' download services share.
    /// </summary>
    public abstract class BaseDownloadService
    {
        /// <summary>
        /// The destination path, or, when a file is already there, the same name with " (n)"
        /// before its extension, so an earlier download is not overwritten.
        /// </summary>
        protected string GenerateFileName(string fileDestination)
        {
            var folder = Path.GetDirectoryName(fileDestination);
            var name = Path.GetFileNameWithoutExtension(fileDestination);
            var extension = Path.GetExtension(fileDestination);
            var path = fileDestination;
            for (var n = 1; File.Exists(path); n++)
            {
                path = Path.Combine(folder, $"{name} ({n}){extension}");
            }

            return path;
        }
    }
}
