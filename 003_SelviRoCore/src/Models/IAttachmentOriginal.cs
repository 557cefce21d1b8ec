/*
 * An attachment as raw bytes with a file name and a read-only extension.
 */
namespace SelviRo.Core.Models
{
    public interface IAttachmentOriginal
    {
        string FileName { get; set; }
        string FileExtension { get; }
        byte[] Attachment { get; set; }
    }
}
