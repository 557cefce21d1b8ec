using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Documents.DTOs
{
    /// <summary>
    /// Folder list response. The message lists start empty, not null, unless the deserializer
    /// overwrites them.
    /// </summary>
    public class DocumentResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Gets or sets the collection of document list.
        /// </summary>
        public List<DocumentListDTO> ListDocumentListDTO { get; set; }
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
