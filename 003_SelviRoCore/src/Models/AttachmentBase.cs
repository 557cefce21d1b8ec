using System;
using System.Runtime.CompilerServices;

namespace SelviRo.Core.Models
{
    /// <summary>
    /// Shared attachment data plus display text. Subclasses decide how Id is stored.
    /// </summary>
    public abstract class AttachmentBase : IAttachment
    {
        #region Properties

        public abstract string Id { get; set; }

        /// <summary>
        /// Gets or sets the size of the file.
        /// </summary>
        /// <value>The size of the file.</value>
        public int? FileSize { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets the file size text.
        /// </summary>
        /// <value>The file size text.</value>
        public virtual string FileSizeText
        {
            get
            {
                // Null, zero or negative sizes give null. A lifted comparison with a null FileSize
                // is false, so the negation is true.
                if (!(FileSize > 0)) return null;

                // Sizes of 1048576 bytes and up show in MB, smaller ones in KB. Examples: 1536
                // gives "1.5 KB", 2621440 gives "2.5 MB". "0.##" drops trailing zeros.
                return FileSize >= 1024 * 1024
                    ? $"{FileSize / (1024d * 1024):0.##} MB"
                    : $"{FileSize / 1024d:0.##} KB";
            }
        }

        /// <summary>
        /// Gets the created date text.
        /// </summary>
        /// <value>The created date text.</value>
        public virtual string CreatedDateText => CreatedDate?.ToString("MM/dd/yyyy");

        /// <summary>
        /// Gets or sets the attachment to base64 string.
        /// </summary>
        /// <value>The attachment to base64 string.</value>
        public string AttachmentToBase64String { get; set; }

        /// <summary>
        /// Gets or sets the file format.
        /// </summary>
        /// <value>The file format.</value>
        public string FileExtension { get; set; }

        public string RequestID { get; set; }
        #endregion


    }
}
