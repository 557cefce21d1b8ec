/*
 * Pairs a file's URL with its file name, both as unvalidated settable strings.
 */
using System.Runtime.CompilerServices;

namespace SelviRo.Core.Models
{
    public class AttachmentFileInfo
    {
        public string Url { set; get; }

        public string Filename { set; get; }
    }
}
