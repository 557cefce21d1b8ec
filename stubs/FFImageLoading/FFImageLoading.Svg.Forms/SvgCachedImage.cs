// Stand-in for the FFImageLoading.Svg.Forms package (not served by the registry): an SVG image is a cached
// image whose source is an SvgImageSource; nothing rasterises SVG on this machine.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
