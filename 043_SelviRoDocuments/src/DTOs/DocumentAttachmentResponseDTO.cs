using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Documents.DTOs
{
    /// <summary>
    /// Detail of one document. The file content is carried as a Base64 string in
    /// AttachmentToBase64String. The message lists start out empty.
    /// </summary>
    public class DocumentAttachmentResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Gets or sets the document ID.
        /// </summary>
        /// <value>
        /// The document ID.
        /// </value>
        public string DocumentID { get; set; }

        /// <summary>
        /// Gets or sets the document type.
        /// </summary>
        /// <value>
        /// The document type.
        /// </value>
        public string DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the name of the document file.
        /// </summary>
        /// <value>
        /// The name of the document file.
        /// </value>
        public string DocumentFileName { get; set; }

        /// <summary>
        /// Gets or sets the document save as.
        /// </summary>
        /// <value>
        /// The document save as.
        /// </value>
        public string DocumentSaveAs { get; set; }

        /// <summary>
        /// Gets or sets the attachment to base64 string.
        /// </summary>
        /// <value>
        /// The attachment to base64 string.
        /// </value>
        public string AttachmentToBase64String { get; set; }

        /// <summary>
        /// Gets or sets the validation messages.
        /// </summary>
        /// <value>
        /// The validation messages.
        /// </value>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();

        /// <summary>
        /// Gets or sets the exception messages.
        /// </summary>
        /// <value>
        /// The exception messages.
        /// </value>
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
