// Stand-in for the Xamarin.Essentials package (the served 1.8.1 throws off a device in every call the app makes): the app's folders on this
// machine, under $SELVIRO_DATA_DIR when set, else ~/.local/share/SelviRo; each is created on first use.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        static string BaseDirectory
        {
            get
            {
                var fromEnvironment = Environment.GetEnvironmentVariable("SELVIRO_DATA_DIR");
                return string.IsNullOrEmpty(fromEnvironment)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelviRo")
                    : fromEnvironment;
            }
        }

        public static string AppDataDirectory => Created(Path.Combine(BaseDirectory, "files"));

        public static string CacheDirectory => Created(Path.Combine(BaseDirectory, "cache"));

        static string Created(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
