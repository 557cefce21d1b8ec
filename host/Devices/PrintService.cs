// Plays the phone's part (029's AndroidPrintService, which hands the image to the system print dialog): the
// document is written into downloads/ as the printer's copy and its path printed.
using System;
using System.IO;
using SelviRo.Core.Services;

namespace SelviRo.Host.Devices
{
    public class PrintService : IPrintService
    {
        public bool PrintImage(Stream img) => Print(img, ".jpg");

        public bool PrintPdfFile(Stream file) => Print(file, ".pdf");

        private static bool Print(Stream content, string extension)
        {
            var path = Path.Combine(DownloadService.Folder, $"print-{DateTime.Now:yyyyMMdd-HHmmss-fff}{extension}");
            using (var file = File.Create(path))
            {
                content.CopyTo(file);
            }

            Console.WriteLine($"[print] {path}");
            return true;
        }
    }
}
