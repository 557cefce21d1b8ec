/*
 * Declares resizing an image that is given and returned as raw bytes.
 */
namespace SelviRo.Core.Services
{
    public interface IImageOptimizer
    {
        byte[] ResizeImage(byte[] imageData);
    }
}
