// Stand-in for the FFImageLoading.Svg.Forms package (not served by the registry): an image source for SVG
// data, kept as the file or stream source it was made from (nothing rasterises it on this machine).
using System;
using System.IO;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgImageSource : ImageSource
    {
        SvgImageSource(ImageSource source, string description)
        {
            ImageSource = source;
            Description = description;
        }

        /// <summary>The file or stream source that holds the SVG data.</summary>
        public ImageSource ImageSource { get; }

        /// <summary>The file name, or "stream" for data read from a stream.</summary>
        public string Description { get; }

        public override bool IsEmpty => ImageSource == null || ImageSource.IsEmpty;

        public static new SvgImageSource FromFile(string file) =>
            new SvgImageSource(Xamarin.Forms.ImageSource.FromFile(file), file);

        public static new SvgImageSource FromStream(Func<Stream> stream) =>
            new SvgImageSource(Xamarin.Forms.ImageSource.FromStream(stream), "stream");

        public override string ToString() => $"svg: {Description}";
    }
}
