/*
 * Declares printing an image stream or a PDF stream, each returning a bool.
 */
using System.IO;

namespace SelviRo.Core.Services
{
    public interface IPrintService
    {
        bool PrintImage(Stream img);
        bool PrintPdfFile(Stream file);
    }
}
