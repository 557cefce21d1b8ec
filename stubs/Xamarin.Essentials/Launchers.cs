// Stand-in for the Xamarin.Essentials package (the served 1.8.1 throws off a device in every call the app makes): on this machine nothing opens
// a browser, a file viewer or a share sheet; each call prints what a phone would open and completes.
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    [Flags]
    public enum BrowserLaunchFlags
    {
        None = 0,
        LaunchAdjacent = 1
    }

    public enum BrowserTitleMode
    {
        Default,
        Show
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchFlags Flags { get; set; }

        public BrowserLaunchMode LaunchMode { get; set; }

        public BrowserTitleMode TitleMode { get; set; }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => Open(uri);

        public static Task OpenAsync(Uri uri) => Open(uri?.ToString());

        public static Task OpenAsync(string uri, BrowserLaunchMode browserLaunchMode) => Open(uri);

        public static Task OpenAsync(Uri uri, BrowserLaunchMode browserLaunchMode) => Open(uri?.ToString());

        public static Task OpenAsync(string uri, BrowserLaunchOptions options) => Open(uri);

        static Task Open(string uri)
        {
            Console.WriteLine($"[browser] {uri}");
            return Task.CompletedTask;
        }
    }

    /// <summary>A file on this machine, named by its full path.</summary>
    public abstract class FileBase
    {
        protected FileBase(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath) : base(fullPath)
        {
        }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public static class Launcher
    {
        public static Task OpenAsync(OpenFileRequest request)
        {
            Console.WriteLine($"[launcher] {request?.File?.FullPath}");
            return Task.CompletedTask;
        }
    }

    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath) : base(fullPath)
        {
        }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }

        public Rectangle PresentationSourceBounds { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine($"[share] {request?.Title} {request?.File?.FullPath}");
            return Task.CompletedTask;
        }
    }
}
