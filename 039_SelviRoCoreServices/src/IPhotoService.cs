/*
 * Declares taking photos and picking files, reading bytes from a path, naming files, checking file
 * sizes and cleaning up.
 */
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public interface IPhotoService
    {
        Task GetImageStreamAsync();
        Task TakePhotoAsync();
        Task GetFileAsync();
        Task<byte[]> GetBytesFromPath(string location = null);
        string GenerateFileName();
        bool FileSizeIsAllowed(int bytesSize);
        void CleanUp();
    }
}
