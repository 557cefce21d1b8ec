using SelviRo.Core.DTOs;

namespace SelviRo.Documents.DTOs
{
    /// <summary>
    /// Request body for one document's detail. Both the attachment id and the document id are sent,
    /// and UserVerficationDTO is optional on this type.
    /// </summary>
    public class DocumentAttachmentRequestDTO : IRequestDto
    {
        /// <summary>
        /// Gets or sets the document attachment identifier.
        /// </summary>
        /// <value>
        /// The document attachment identifier.
        /// </value>
        public string DocumentAttachmentID { get; set; }

        /// <summary>
        /// Gets or sets the document identifier.
        /// </summary>
        /// <value>
        /// The document identifier.
        /// </value>
        public string DocumentID { get; set; }

        /// <summary>
        /// Gets or sets the user verification dto.
        /// </summary>
        /// <value>
        /// The user verification dto.
        /// </value>
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
