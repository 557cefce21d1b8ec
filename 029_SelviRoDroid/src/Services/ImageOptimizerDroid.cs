/*
 * Re-encodes image bytes as JPEG at quality 50 and returns null when the bytes do not decode;
 * width and height stay as decoded.
 */
using System.IO;
using Android.Graphics;
using SelviRo.Core.Services;

namespace SelviRo.Droid.Services
{
    public class ImageOptimizerDroid : IImageOptimizer
    {
		public byte[] ResizeImage(byte[] imageData) 
        {
            var bitmap = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            if (bitmap == null)
            {
                return null;
            }

            using (var ms = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, ms);
                return ms.ToArray();
            }
		}
	}
}
