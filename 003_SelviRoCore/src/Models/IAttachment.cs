/*
 * An attachment's metadata and content: size and creation date with read-only display text, file
 * name and extension, ID and Base64 content.
 */
using System;

namespace SelviRo.Core.Models
{
    public interface IAttachment
    {
        int? FileSize { get; set; }
        DateTime? CreatedDate { get; set; }
        string FileName { get; set; }
        string FileSizeText { get; }
        string CreatedDateText { get; }
        string AttachmentToBase64String { get; set; }
        string Id { get; set; }
        string FileExtension { get; set; }
    }
}
