using System;
using SelviRo.Core.Models;

namespace SelviRo.Documents.Models
{
    /// <summary>
    /// Defines document model to handle document details and its attachment
    /// </summary>
    public class Document : IAttachmentOriginal
    {
        /// <summary>
        /// Gets or sets the document id
        /// </summary>
        public string DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the document type
        /// </summary>
        public string DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the save-as file name
        /// </summary>
        public string SaveAsFileName { get; set; }

        /// <summary>
        /// Gets or sets the file name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets the file extension
        /// </summary>
        public string FileExtension
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(SaveAsFileName))
                {
                    int extensionIndex = SaveAsFileName.LastIndexOf('.');
                    // The index must be above zero so that a name starting with a dot, such as
                    // ".pdf", yields no extension. Example: "report.v2.pdf" gives "pdf", and
                    // "report." gives an empty string.
                    if (extensionIndex > 0)
                    {
                        return SaveAsFileName.Substring(extensionIndex + 1);
                    }
                }
                // Also returned when the save-as name is null, blank or contains no dot.
                return string.Empty;
            }

        }

        /// <summary>
        /// Gets or sets the attachment in byte array
        /// </summary>
        public byte[] Attachment { get; set; }
    }
}
