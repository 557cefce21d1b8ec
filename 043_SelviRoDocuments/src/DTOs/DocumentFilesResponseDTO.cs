using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Documents.DTOs
{
    /// <summary>
    /// Response for a folder: its files and its child folders come back as two separate lists, and
    /// either list may be null.
    /// </summary>
    public class DocumentFilesResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Gets or sets the collection of document list.
        /// </summary>
        public List<DocumentFilesListDTO> ListDocumentFilesListDTO { get; set; }

        /// <summary>
        /// Gets or sets the collection of document child folder list.
        /// </summary>
        public List<DocumentChildFolderResponseDTO> ListDocumentChildFolderResponseDTO { get; set; }

        /// <summary>
        /// Gets or sets the validation messages.
        /// </summary>
        /// <value>The validation messages.</value>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();

        /// <summary>
        /// Gets or sets the exception messages.
        /// </summary>
        /// <value>The exception messages.</value>
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
