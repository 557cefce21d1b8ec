using System.IO;

namespace SelviRo.Photos.Services
{
    /// <summary>
    /// Reads what is left of a stream into a byte array (BasePhotoService copies picked files so).
    /// </summary>
    public static class StreamExtensions
    {
        public static byte[] ToByteArray(this Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
