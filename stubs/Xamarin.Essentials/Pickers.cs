// Stand-in for the Xamarin.Essentials package (the served 1.8.1 throws off a device in every call the app makes): the camera and the file picker.
// There is no camera or picker on this machine: the host asks for a file path on its screen through
// DevicePrompts.AskForPath; no hook, an empty answer or a missing file counts as cancelled (null).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class DevicePrompts
    {
        /// <summary>Set by the host: shows the prompt and returns the path the user typed.</summary>
        public static Func<string, Task<string>> AskForPath { get; set; }

        internal static async Task<FileResult> PickFileAsync(string prompt, FilePickerFileType fileType)
        {
            var ask = AskForPath;
            if (ask == null)
                return null;
            var path = (await ask(prompt))?.Trim();
            if (string.IsNullOrEmpty(path))
                return null;
            if (!File.Exists(path))
            {
                Console.WriteLine($"[picker] no file at {path}");
                return null;
            }
            if (fileType != null && !fileType.Matches(path))
            {
                Console.WriteLine($"[picker] {path} is not a {fileType} file");
                return null;
            }
            return new FileResult(Path.GetFullPath(path));
        }
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath)
        {
        }

        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FilePickerFileType
    {
        readonly string _name;
        readonly string[] _extensions;

        FilePickerFileType(string name, params string[] extensions)
        {
            _name = name;
            _extensions = extensions;
        }

        public static FilePickerFileType Pdf { get; } = new FilePickerFileType("PDF", ".pdf");

        internal bool Matches(string path) =>
            _extensions.Any(e => string.Equals(Path.GetExtension(path), e, StringComparison.OrdinalIgnoreCase));

        public override string ToString() => _name;
    }

    public class PickOptions
    {
        public string PickerTitle { get; set; }

        public FilePickerFileType FileTypes { get; set; }
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync(PickOptions options = null) =>
            DevicePrompts.PickFileAsync(options?.PickerTitle ?? "Pick a file", options?.FileTypes);
    }

    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync() =>
            DevicePrompts.PickFileAsync("Take a photo (path of an image file)", null);
    }
}
