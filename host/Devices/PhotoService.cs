// Plays the phone's part (029's PhotoServiceDroid): taking a photo, choosing one from the gallery and picking a
// PDF each take the path of a file typed on the screen (the Essentials stand-in's pickers and
// DevicePrompts.AskForPath); the file is copied into the app's cache as the phone does. 029 derives 008's
// BasePhotoService, which is not in the build yet, so this implements the interface directly until it is.
using System;
using System.IO;
using System.Threading.Tasks;
using SelviRo.Core.Services;
using Xamarin.Essentials;

namespace SelviRo.Host.Devices
{
    public class PhotoService : IPhotoService
    {
        private readonly IImageOptimizer _imageOptimizer;
        private string _path;
        private bool _imageSet;

        public PhotoService(IImageOptimizer imageOptimizer)
        {
            _imageOptimizer = imageOptimizer;
        }

        public async Task TakePhotoAsync()
        {
            var photo = await MediaPicker.CapturePhotoAsync();
            if (photo == null)
            {
                _path = null;
                return;
            }

            Keep(photo.FullPath);
        }

        public async Task GetFileAsync()
        {
            var file = await FilePicker.PickAsync(new PickOptions { PickerTitle = "Select a PDF", FileTypes = FilePickerFileType.Pdf });
            if (file != null)
            {
                Keep(file.FullPath);
            }
        }

        public async Task GetImageStreamAsync()
        {
            var ask = DevicePrompts.AskForPath;
            var path = ask == null ? null : (await ask("Choose a photo (path of an image file)"))?.Trim();
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (!File.Exists(path))
            {
                Console.WriteLine($"[picker] no file at {path}");
                return;
            }

            Keep(path);
        }

        public async Task<byte[]> GetBytesFromPath(string location = null)
        {
            if (!_imageSet)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(location))
            {
                _path = location;
            }
            else if (string.IsNullOrEmpty(_path))
            {
                return null;
            }

            byte[] bytes;
            using (var file = File.OpenRead(_path))
            using (var memory = new MemoryStream())
            {
                await file.CopyToAsync(memory);
                bytes = memory.ToArray();
            }

            return _path.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? bytes : _imageOptimizer.ResizeImage(bytes);
        }

        public string GenerateFileName() =>
            "file" + Guid.NewGuid().ToString("N").Substring(0, 8) + (_path == null ? ".png" : Path.GetExtension(_path));

        public bool FileSizeIsAllowed(int bytesSize) => bytesSize < 15000000;

        public void CleanUp()
        {
            _path = null;
            _imageSet = false;
        }

        /// <summary>Copies the chosen file into the app's cache under a new name, as the phone does.</summary>
        private void Keep(string source)
        {
            _path = source;
            var copy = Path.Combine(FileSystem.CacheDirectory, GenerateFileName());
            File.Copy(source, copy, true);
            _path = copy;
            _imageSet = true;
        }
    }
}
