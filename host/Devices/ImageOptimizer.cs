// Plays the phone's part (029's ImageOptimizerDroid, which re-encodes photos as smaller JPEGs): there is no
// image codec here, so the bytes go out as they are.
using SelviRo.Core.Services;

namespace SelviRo.Host.Devices
{
    public class ImageOptimizer : IImageOptimizer
    {
        public byte[] ResizeImage(byte[] imageData) => imageData;
    }
}
