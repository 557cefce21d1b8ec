/*
 * Brings an image in from the camera, a stream task or a picked PDF, copies it into the app cache
 * directory, records that copy in _PhotoPath and sets ImageSet. BaseGetBytesFromPath then reads
 * the cached file back as bytes, shrinking images through the resolved IImageOptimizer and leaving
 * PDFs untouched. A load call must come before the byte read, and each later load replaces the
 * stored path.
 */
using System;
using System.IO;
using System.Numerics;
using System.Threading.Tasks;
using FFImageLoading;
using SelviRo.Core.Services;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Photos.Services
{
    public abstract class BasePhotoService
    {
        /// <summary>
        /// Upper bound for FileSizeIsAllowed; the test is strict, so 14,999,999 bytes passes and
        /// exactly 15,000,000 fails.
        /// </summary>
        private const int MaxBytes = 15000000;
        protected readonly IImageOptimizer ImageOptimizer;

        public BasePhotoService()
        {
            // The optimizer is resolved from the app container when the service is built, so it
            // must be registered before any subclass is created.
            ImageOptimizer = AppCache.AppContainer.Resolve<IImageOptimizer>();
        }

        protected bool ImageSet { get; set; }
        public string _PhotoPath { get; set; }

        private string CreateGuid()
        {
            // Takes the first 8 of the 32 hex digits of a new GUID to keep generated names short.
            return System.Guid.NewGuid().ToString().Replace("-", null).Substring(0, 8);
        }

        public string GenerateFileName()
        {
            var extension = System.IO.Path.GetExtension(_PhotoPath);
            // Path.GetExtension returns null for a null path, so this check supplies a default; a
            // path such as "/cache/a.jpg" gives "file" plus 8 hex digits plus ".jpg".
            if(_PhotoPath == null)
            {
                extension = ".png";
            }

            return "file" + CreateGuid() + extension;
        }

        public virtual bool FileSizeIsAllowed(int bytesSize)
        {
            return MaxBytes > bytesSize;
        }

        protected async Task BaseTakePhotoAsync()
        {
            var photo = await MediaPicker.CapturePhotoAsync();
            await LoadImageFromCamera(photo);
            System.Console.WriteLine($"CapturePhotoAsync COMPLETED: {_PhotoPath}");
        }

        protected async Task<Byte[]> BaseGetBytesFromPath(string location = null)
        {
            Byte[] byteArray = null;

            // Without a loaded image the method returns null, even when a location is passed.
            if (ImageSet)
            {
                if (!string.IsNullOrEmpty(location))
                {
                    _PhotoPath = location;
                }
                else if (string.IsNullOrEmpty(_PhotoPath))
                {
                    return null;
                }

                // Gets the file and converts to a byteArray
                using (var photoStream = File.OpenRead(_PhotoPath))
                using (var memoryStream = new MemoryStream())
                {
                    await photoStream.CopyToAsync(memoryStream);

                    byteArray = memoryStream.ToArray();
                }

                //no optimizing for PDFs
                if (_PhotoPath.ToLower().EndsWith(".pdf"))
                {
                    return byteArray;
                }

                byteArray = ImageOptimizer.ResizeImage(byteArray);
            }

            return byteArray;
        }

        public async Task BaseGetFileAsync()
        {
            // The returned statuses are not used; the picker opens whatever they are.
            await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
            await Permissions.CheckStatusAsync<Permissions.Media>();

            var pickerFile = await FilePicker.PickAsync(new PickOptions()
            {
                PickerTitle = "Select a PDF",
                FileTypes = FilePickerFileType.Pdf
            });

            if (pickerFile == null)
            {
                return;
            }
            var stream = await pickerFile.OpenReadAsync();
            if (stream != null)
            {
                // Storing the picked name first lets GenerateFileName reuse its extension, so
                // "report.pdf" becomes "file" plus 8 hex digits plus ".pdf" inside the cache
                // directory.
                _PhotoPath = pickerFile.FileName;
                _PhotoPath = GenerateFileName();

                _PhotoPath = Path.Combine(
                    FileSystem.CacheDirectory,
                    _PhotoPath);

                using (FileStream newStream =
                    File.OpenWrite(_PhotoPath))
                {
                    var bytes = stream.ToByteArray();
                    await newStream.WriteAsync(bytes, 0, bytes.Length);

                    newStream.Position = 0;
                }

                ImageSet = true;
            }
        }

        protected async Task LoadImageFromCamera(FileResult photo)
        {
            // A null result clears the path but leaves ImageSet as it was.
            if (photo == null)
            {
                _PhotoPath = null;
                return;
            }

            // Unlike the other loaders, the camera copy keeps the file name the result reports
            // rather than a generated one.
            var newFile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);

            using (var stream = await photo.OpenReadAsync())
            using (var newStream = File.OpenWrite(newFile))
                await stream.CopyToAsync(newStream);

            _PhotoPath = newFile;

            ImageSet = true;
        }

        protected async Task LoadPhotoFromTask(Task<Stream> task)
        {
            using (var stream = await task)
            {
                if (stream != null)
                {
                    // The previous path is cleared first, so the generated name takes ".png".
                    _PhotoPath = null;
                    var filename = GenerateFileName();
                    var newFile = System.IO.Path.Combine(
                        FileSystem.CacheDirectory,
                        filename);

                    _PhotoPath = newFile;

                    using (var newStream = File.OpenWrite(newFile))
                    {
                        await stream.CopyToAsync(newStream);

                        ImageSet = true;
                    }
                }
            }
        }
    }
}
